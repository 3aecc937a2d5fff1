#!/usr/bin/env python3
"""Stand-in for the RS-485 bus and its I/O modules (hardware this machine lacks).

Opens a pseudo-terminal, links its slave to the path given (say <temp dir>/bus/COM3) and
answers as the modules of bus.ini would: each at its own address, baud, format, checksum and
protocol (DCON, Modbus RTU, Modbus ASCII), and only when the port's settings, read from the
pty with termios, match its own. Set commands change the module's state for later reads.
Settings live in holding registers (Modbus 03/06/16); the DCON commands of SETTINGS and SENSOR
read and write the same registers. Sensor modules (ai= in bus.ini) also have readings (DCON #AA
all, #AAc one; Modbus 04), alarms on their limits, DO (coils), offsets and a data logger status.
Analog output modules (ao= in bus.ini) hold their outputs (DCON #AAN+0000.00, $AA6N; holding
registers from 0300). The host watchdog times out when it is enabled and no Host OK (~**) came
within its timer (0.1 s units).

Started on a PAC controller's backplane port with the controller's data (stubs/pac.ini, which
has a [Controller] section), it answers as the module in the slot whose number the program wrote
to <link path>.slot (Platform.ChangeToSlot); a module with no slot there (an XV board) always.

    python3 stubs/bus.py <link path> [bus.ini]
"""
import configparser, os, pty, select, sys, termios, time, tty

SPEEDS = {getattr(termios, 'B%d' % b): b for b in (1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200)}
BAUD_CODES = {3: 1200, 4: 2400, 5: 4800, 6: 9600, 7: 19200, 8: 38400, 9: 57600, 10: 115200}
FORMATS = ['N81', 'N82', 'E81', 'O81']
PROTOCOLS = {0: 'DCON', 1: 'RTU', 3: 'ASCII'}
# DCON key (header and the letters after the address): holding register and the hex digits of
# each number; 'f' a value (+0000.00 in DCON, hundredths in two registers, high word first), 'm'
# an alarm mode (D, M, L), 'c' a channel digit first. With data after it a key sets, else reads.
SETTINGS = {'~0': (0x122, '2'), '~2': (0x120, '12'), '~3': (0x120, '12'), '~WO': (0x123, '1'),
            '~WC': (0x124, '4'), '~RD': (0x106, '2'), '~RP': (0x107, '2'), '~RN': (0x108, '14'),
            '~MD': (0x105, '1'), '~SW': (0x10A, '1'), '~GT': (0x10B, '1'), '~FT': (0x10C, '2'),
            '~DR': (0x10D, '1'), '~CB': (0x10E, '1')}
SENSOR = {'@AL': (0x240, '2212'), '@DI': (0x242, '122'), '@BE': (0x250, '2'), '@BI': (0x251, '2'),
          '@PS': (0x260, '44'), '~OH': (0x270, 'f'), '~OT': (0x272, 'f'), '~OP': (0x274, 'f'),
          '~O2': (0x276, 'f'), '~OC': (0x278, 'f'), '~OL': (0x27A, 'f'), '@HI': (0x210, 'fc'),
          '@RH': (0x210, 'fc'), '@LO': (0x220, 'fc'), '@RL': (0x220, 'fc'), '@EA': (0x200, 'mc'),
          '@RM': (0x200, 'mc'), '@LG': (0x280, '14')}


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
        self.ao = int(cfg.get('ao', '0'))
        self.slots = []
        self.pending = None
        self.hold = {}
        if 'log' in cfg:
            self.hold[0x280], self.hold[0x281] = (int(v) for v in cfg['log'].split(','))
        if 'wdt' in cfg:
            self.hold[0x120], self.hold[0x121] = (int(v) for v in cfg['wdt'].split(','))
        self.ok = time.time()
        self.latched = set()
        self.do = 0
        # Readings as given; Modbus has those with a decimal point in hundredths, light in two words.
        texts = cfg['ai'].split(',') if 'ai' in cfg else []
        self.ai = [float(t) for t in texts]
        self.inputs = [round(float(t) * (100 if '.' in t else 1)) & 0xFFFF for t in texts]
        self.readings = list(self.ai)
        if 'lux' in cfg:
            lux = int(cfg['lux'])
            self.readings.append(lux)
            self.inputs += [lux & 0xFFFF, lux >> 16]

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
            if self.pending is not None:
                self.protocol, self.pending = PROTOCOLS[self.pending], None
            return '!%02X' % new
        try:
            return self.setting(header, body, aa)
        except (KeyError, ValueError, IndexError):
            return '?' + aa

    def setting(self, header, body, aa):
        if header == '$' and len(body) == 2 and body[0] == 'P':
            if int(body[1]) not in PROTOCOLS:
                raise KeyError(body)
            self.pending = int(body[1])
            return '!' + aa
        if header == '~' and body == '1':
            self.write(0x122, 0)
            return '!' + aa
        if self.ao and (header == '#' or header == '$' and body[0] == '6'):
            c = int(body[0 if header == '#' else 1], 16)
            if c >= self.ao:
                raise IndexError(c)
            if header == '#':
                self.set_value(0x300 + 2 * c, float(body[1:]))
                return '>'
            return '!%s%+08.2f' % (aa, self.value(0x300 + 2 * c))
        if self.ai and header == '#':
            if body == '':
                return '>' + ''.join('%+07.2f' % r for r in self.readings)
            if len(body) == 1:
                return '>%+07.2f' % self.readings[int(body, 16)]
            c, value = int(body[1], 16), int(body[2:], 16)
            self.do = (self.do & ~(1 << c) | (value & 1) << c) if body[0] == '1' else value
            return '>'
        if self.ai and header == '@' and body[:2] in ('CH', 'CL'):
            self.latched.discard((body[1] == 'L', int(body[2], 16)))
            return '!' + aa
        if header == '@' and body[:2] == 'DA':
            body = 'EA' + body[2:] + 'D'
        table = dict(SETTINGS, **SENSOR) if self.ai else SETTINGS
        key = header + body[:2] if header + body[:2] in table else header + body[:1]
        reg, kind = table[key]
        rest = body[len(key) - 1:]
        if kind.endswith('c'):
            c = int(rest[0], 16)
            if c >= len(self.ai):
                raise IndexError(c)
            reg, rest = reg + (2 * c if kind[0] == 'f' else c), rest[1:]
        if kind[0] == 'f':
            if rest:
                self.set_value(reg, float(rest))
                return '!' + aa
            return '!%s%+08.2f' % (aa, self.value(reg))
        if kind[0] == 'm':
            if rest:
                self.write(reg, 'DML'.index(rest))
                return '!' + aa
            return '!' + aa + 'DML'[self.reg(reg)]
        if rest:
            pos = 0
            for i, w in enumerate(kind):
                n = int(w) if i < len(kind) - 1 else len(rest) - pos
                self.write(reg + i, int(rest[pos:pos + n], 16))
                pos += n
            return '!' + aa
        return '!' + aa + ''.join('%0*X' % (int(w), self.reg(reg + i)) for i, w in enumerate(kind))

    def tick(self):
        """The host watchdog times out once its timer passed without Host OK."""
        if self.hold.get(0x120) and not self.hold.get(0x122, 0) & 4 and time.time() - self.ok > self.hold.get(0x121, 0) / 10:
            self.hold[0x122] = self.hold.get(0x122, 0) | 4
            self.hold[0x124] = self.hold.get(0x124, 0) + 1

    def alarms(self):
        """High and low alarm channel bits, the DO output (on while an alarm is), DO, DI."""
        on = [0, 0]
        for c, value in enumerate(self.ai):
            mode = self.hold.get(0x200 + c, 0)
            for low, past in enumerate((value > self.value(0x210 + 2 * c), value < self.value(0x220 + 2 * c))):
                if mode == 2 and past:
                    self.latched.add((low, c))
                if mode and past or (low, c) in self.latched:
                    on[low] |= 1 << c
        out = self.do | (1 if on[0] | on[1] else 0)
        return on + [1 if out else 0, out, 0]

    def known(self, r):
        """Sensor registers from 0200, analog outputs (hundredths, two registers each) from 0300."""
        if r >= 0x300 and r - 0x300 >= 2 * self.ao or 0x200 <= r < 0x300 and not self.ai:
            raise KeyError(r)

    def reg(self, r):
        self.known(r)
        if r == 0x122:
            self.tick()
            return self.hold.get(r, 0) | (0x80 if self.hold.get(0x120) else 0)
        if 0x240 <= r <= 0x244:
            return self.alarms()[r - 0x240]
        return [self.address, self.cc(), [k for k, p in PROTOCOLS.items() if p == self.protocol][0], self.type,
                self.dataformat][r - 0x100] if 0x100 <= r <= 0x104 else self.hold.get(r, 0)

    def write(self, r, v):
        self.known(r)
        if r == 0x100:
            self.address = v
        elif r == 0x101:
            self.baud, self.format = BAUD_CODES[v & 0x3F], FORMATS[v >> 6]
        elif r == 0x102:
            self.protocol = PROTOCOLS[v]
        elif r == 0x103:
            self.type = v
        elif r == 0x104:
            self.dataformat, self.checksum = v, (v & 0x40) != 0
        else:
            self.hold[r] = 0 if r == 0x122 else v
        if r in (0x120, 0x121, 0x122, 0x125):
            self.ok = time.time()

    def value(self, r):
        v = self.reg(r) << 16 | self.reg(r + 1)
        return (v - (1 << 32) if v & 0x80000000 else v) / 100

    def set_value(self, r, x):
        v = round(x * 100) & 0xFFFFFFFF
        self.write(r, v >> 16)
        self.write(r + 1, v & 0xFFFF)

    def coil(self, c, on):
        if not self.ai:
            raise KeyError(c)
        if c >= 0x100:
            if on:
                self.latched.discard(((c >> 4) & 1, c & 0xF))
        else:
            self.do = self.do & ~(1 << c) | on << c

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
        try:
            start, count = word(pdu, 2), word(pdu, 4)
            if fc in (3, 4):
                values = [self.reg(start + i) for i in range(count)] if fc == 3 else self.inputs[start:start + count]
                if len(values) != count:
                    raise IndexError(start)
                return bytes(pdu[:2]) + bytes([2 * count]) + b''.join(v.to_bytes(2, 'big') for v in values)
            if fc in (6, 16):
                for i, v in enumerate([count] if fc == 6 else [word(pdu, 7 + 2 * i) for i in range(count)]):
                    self.write(start + i, v)
                return bytes(pdu[:6])
            if fc in (5, 15):
                for i, on in enumerate([pdu[4] == 0xFF] if fc == 5 else [pdu[7 + i // 8] >> i % 8 & 1 for i in range(count)]):
                    self.coil(start + i, int(on))
                return bytes(pdu[:6])
        except (KeyError, ValueError, IndexError):
            pass
        return bytes([pdu[0], fc | 0x80, 0x01])


class Bus:
    def __init__(self, ini, link):
        cp = configparser.ConfigParser()
        cp.optionxform = str
        cp.read(ini)
        self.modules = []
        self.slotfile = link + '.slot' if cp.has_section('Controller') else None
        units = {}
        for name in cp.sections():
            if 'id' not in cp[name]:
                continue
            m = Module(cp[name])
            units[name] = m
            self.modules.append(m)
        for m in self.modules:
            if 'unit' in m.cfg:
                m.unit = units[m.cfg['unit']]
                m.unit.slots.append(m)

    def chosen(self):
        try:
            with open(self.slotfile) as f:
                return int(f.read())
        except (OSError, ValueError):
            return None

    def matching(self, port, protocol):
        slot = self.chosen() if self.slotfile else None
        for m in self.modules:
            if self.slotfile and m.slot >= 0 and m.slot != slot:
                continue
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
                if cmd == '~**':
                    m.ok = time.time()
                    continue
                if cmd[1:3] != '%02X' % address:
                    continue
                reply = m.dcon(cmd[0], cmd[3:])
                if reply is None:
                    return None
                return ((reply + checksum(reply)) if cs else reply).encode() + b'\r'
        return None


def word(data, i):
    return data[i] << 8 | data[i + 1]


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
    bus = Bus(ini, link)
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
