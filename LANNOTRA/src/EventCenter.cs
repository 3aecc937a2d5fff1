/*
 * A static hub that lets search, configuration and UI code signal each other without holding
 * references to one another. Each public method raises its matching static event and does nothing
 * when no handler is subscribed. The events are static, so subscribers stay attached for the life
 * of the process unless they unsubscribe. IOAPI, for one, reports each terminal command and its
 * reply through ConfigEvent.
 */
using System;

namespace LANNOTRA
{
    public class EventCenter
    {
        public enum EventSource
        {
            Runtime = 4
        }

        public delegate void SearchingProgressHandler(CIO io);
        public delegate void IOFoundEventHandler(CIO io);
        public delegate void ChangeAddressHandler(byte aa);
        public delegate void ExceptionHandler(string exceptionSource, string msg);
        public delegate void FormActivatedHandler(string id, IntPtr handle);
        public delegate void ConfigEventHandler(int grade, string title, string message);
        public delegate void ProtocolChangedHandler(int protocol);

        public static event SearchingProgressHandler SearchingEvent;
        public static event IOFoundEventHandler FindIOEvent;
        public static event ChangeAddressHandler updateAddressEvent;
        public static event ExceptionHandler ExceptionEvent;
        public static event FormActivatedHandler FormActivatedEvent;
        public static event ConfigEventHandler doConfigEvent;
        public static event ProtocolChangedHandler ProtocolChangedEvent;

        public static void Searching(CIO io)
        {
            if (SearchingEvent != null)
                SearchingEvent(io);
        }

        public static void FindIO(CIO io)
        {
            if (FindIOEvent != null)
                FindIOEvent(io);
        }

        public static void FormActivated(string id, IntPtr handle)
        {
            if (FormActivatedEvent != null)
                FormActivatedEvent(id, handle);
        }

        public static void UpdateAddress(byte aa)
        {
            if (updateAddressEvent != null)
                updateAddressEvent(aa);
        }

        /// <summary>
        /// Despite the handler's name, this passes a source label and a message text, not an
        /// exception object.
        /// </summary>
        public static void Raise(string exceptionSource, string msg)
        {
            if (ExceptionEvent != null)
                ExceptionEvent(exceptionSource, msg);
        }

        /// <summary>
        /// IOAPI calls this with grade 0 for each terminal command, passing the sent text as the
        /// title and the reply as the message.
        /// </summary>
        public static void ConfigEvent(int grade, string title, string message)
        {
            if (doConfigEvent != null)
                doConfigEvent(grade, title, message);
        }

        public static void OnProtocolChanged(int protocol)
        {
            if (ProtocolChangedEvent != null)
                ProtocolChangedEvent(protocol);
        }
    }
}
