#!/usr/bin/env python3
"""Stand-in for the RS-485 bus and its I/O modules (hardware this machine lacks).

Opens a pseudo-terminal, links its slave to the path given (say <temp dir>/bus/COM3) and
answers as the modules of bus.ini would: each at its own address, baud, format, checksum and
protocol (DCON, Modbus RTU, Modbus ASCII), and only when the port's settings, read from the
pty with termios, match its own. Set commands change the module's state for later reads.

    python3 stubs/bus.py <link path> [bus.ini]
"""
import configparser, os, pty, select, sys, termios, time, tty

SPEEDS = {getattr(termios, 'B%d' % b): b for b in (1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200)}
BAUD_CODES = {3: 1200, 4: 2400, 5: 4800, 6: 9600, 7: 19200, 8: 38400, 9: 57600, 10: 115200}
FORMATS = ['N81', 'N82', 'E81', 'O81']


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def lrc(data):
    return -sum(data) & 0xFF


def checksum(text):
    return '%02X' % (sum(text.encode()) & 0xFF)


class Module:
    def __init__(self, cfg, unit=None):
        self.cfg = cfg
        self.id = cfg['id']
        self.unit = unit
        self.slot = int(cfg.get('slot', '-1'))
        self.address = int(cfg.get('address', '0'), 0)
        self.baud = int(cfg.get('baud', '9600'))
        self.format = cfg.get('format', 'N81')
        self.checksum = cfg.get('checksum', '0') == '1'
        self.protocol = cfg.get('protocol', 'DCON')
        self.firmware = cfg.get('firmware', 'A100')
        self.type = int(cfg.get('type', '0'), 16)
        self.dataformat = int(cfg.get('dataformat', '0'), 16)
        self.autoconfig = cfg.get('autoconfig', '0') == '1'
        self.slots = []

    # A module in a remote unit's slot takes its settings from the unit.
    def settings(self):
        if self.unit:
            u = self.unit
            return u.address + 1 + self.slot, u.baud, u.format, u.checksum, u.protocol
        return self.address, self.baud, self.format, self.checksum, self.protocol

    def cc(self):
        code = [c for c, b in BAUD_CODES.items() if b == self.baud][0]
        return code | ({'N81': 0, 'N82': 1, 'E81': 2, 'O81': 3}[self.format] << 6)

    def slot_status(self):
        present = {m.slot for m in self.slots}
        return [0x00 if i in present else 0xFF for i in range(int(self.cfg.get('slotcount', '0')))]

    def dcon(self, header, body):
        """The reply to a DCON command (its header, then what follows the address), or None."""
        aa = '%02X' % self.settings()[0]
        if header == '$' and body == 'M':
            return '!' + aa + self.id
        if header == '$' and body == 'F':
            return '!' + aa + self.firmware
        if header == '$' and body == '2':
            return '!%s%02X%02X%02X' % (aa, self.type, self.cc(), self.dataformat)
        if header == '$' and body == 'AC' and self.slots:
            return '!' + aa + ('1' if self.autoconfig else '0')
        if header == '$' and body == 'ST' and self.slots:
            return '!' + aa + ''.join('%02X' % s for s in self.slot_status())
        if header == '%' and len(body) == 8:
            new, tt, cc, ff = (int(body[i:i + 2], 16) for i in range(0, 8, 2))
            if (cc & 0x3F) not in BAUD_CODES:
                return '?' + aa
            self.address, self.type, self.dataformat = new, tt, ff
            self.baud, self.format = BAUD_CODES[cc & 0x3F], FORMATS[cc >> 6]
            self.checksum = (ff & 0x40) != 0
            return '!%02X' % new
        return '?' + aa

    def modbus(self, pdu):
        """The reply to a Modbus request (address first, no CRC), or None."""
        fc = pdu[1]
        if fc == 0x46 and len(pdu) >= 3:
            sub = pdu[2]
            head = bytes(pdu[:3])
            if sub == 0x00:
                return head + self.id.encode()
            if sub == 0x20:
                return head + self.firmware.encode()
            if sub == 0x30 and self.slots:
                return head + bytes([1 if self.autoconfig else 0])
            if sub == 0x31 and self.slots:
                return head + bytes(self.slot_status())
        return bytes([pdu[0], fc | 0x80, 0x01])


class Bus:
    def __init__(self, ini):
        cp = configparser.ConfigParser()
        cp.optionxform = str
        cp.read(ini)
        self.modules = []
        units = {}
        for name in cp.sections():
            m = Module(cp[name])
            units[name] = m
            self.modules.append(m)
        for m in self.modules:
            if 'unit' in m.cfg:
                m.unit = units[m.cfg['unit']]
                m.unit.slots.append(m)

    def matching(self, port, protocol):
        for m in self.modules:
            address, baud, fmt, cs, proto = m.settings()
            if (baud, fmt) == port and proto == protocol:
                yield m, address, cs

    def answer(self, frame, port):
        if frame.startswith(b':') and frame.endswith(b'\n'):
            try:
                data = bytes.fromhex(frame[1:].decode().strip())
            except ValueError:
                return None
            if len(data) < 3 or lrc(data[:-1]) != data[-1]:
                return None
            for m, address, cs in self.matching(port, 'ASCII'):
                if data[0] == address:
                    reply = m.modbus(data[:-1])
                    return (':' + (reply + bytes([lrc(reply)])).hex().upper() + '\r\n').encode()
            return None
        if len(frame) >= 4 and crc16(frame[:-2]) == frame[-2] + (frame[-1] << 8):
            for m, address, cs in self.matching(port, 'RTU'):
                if frame[0] == address:
                    reply = m.modbus(frame[:-2])
                    c = crc16(reply)
                    return reply + bytes([c & 0xFF, c >> 8])
            return None
        if frame.endswith(b'\r') and len(frame) >= 4:
            text = frame[:-1].decode(errors='replace')
            for m, address, cs in self.matching(port, 'DCON'):
                cmd = text
                if cs:
                    if len(cmd) < 5 or checksum(cmd[:-2]) != cmd[-2:].upper():
                        continue
                    cmd = cmd[:-2]
                if cmd[1:3] != '%02X' % address:
                    continue
                reply = m.dcon(cmd[0], cmd[3:])
                if reply is None:
                    return None
                return ((reply + checksum(reply)) if cs else reply).encode() + b'\r'
        return None


def port_settings(fd):
    attr = termios.tcgetattr(fd)
    baud = SPEEDS.get(attr[4], 0)
    cflag = attr[2]
    # stubs/ptyioctl.so keeps the parity that a pty drops in the input flags.
    if cflag & termios.PARENB or attr[0] & termios.INPCK:
        fmt = 'O81' if cflag & termios.PARODD or attr[0] & termios.PARMRK else 'E81'
    else:
        fmt = 'N82' if cflag & termios.CSTOPB else 'N81'
    return baud, fmt


def main():
    link = sys.argv[1]
    ini = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'bus.ini')
    bus = Bus(ini)
    master, slave = pty.openpty()
    tty.setraw(slave)
    os.makedirs(os.path.dirname(os.path.abspath(link)), exist_ok=True)
    if os.path.lexists(link):
        os.unlink(link)
    os.symlink(os.ttyname(slave), link)
    print('bus ready on ' + link, flush=True)
    buf = b''
    while True:
        ready, _, _ = select.select([master], [], [], 0.005 if buf else None)
        if ready:
            buf += os.read(master, 4096)
            continue
        reply = bus.answer(buf, port_settings(slave))
        buf = b''
        if reply:
            os.write(master, reply)


if __name__ == '__main__':
    main()
