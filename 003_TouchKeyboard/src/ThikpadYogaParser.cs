/*
 * Decodes a raw HID report carrying up to two contacts into one or two TouchInputReports, using a
 * packed struct marshalled from the first 23 bytes of the buffer. The first slot is always
 * reported; the second is reported only while its status bit is set. Contact IDs come from
 * _eventIndex, which persists between calls, so what each Parse returns depends on the reports
 * passed before it and the order of calls matters.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    internal class ThikpadYogaParser : IRawInputParser
    {
        /// <summary>
        /// Contact ID given to the first slot; the second slot gets this value plus one. It is
        /// updated at the end of Parse from the two status bits.
        /// </summary>
        private byte _eventIndex;

        public int RawHidDataLength
        {
            get
            {
                return 116;
            }
        }

        public int MaxX
        {
            get
            {
                return 3516;
            }
        }

        public int MaxY
        {
            get
            {
                return 1980;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> list = new List<TouchInputReport>();
            int length = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(length);
                // Copies only the struct size (23 bytes), not RawHidDataLength, so the rest of a
                // 116-byte report is never read.
                Marshal.Copy(RawHID, 0, ptr, length);
                TouchInputReportRaw reportraw = (TouchInputReportRaw) Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport item = new TouchInputReport();
                if ((reportraw.Status & 1) == 0)
                {
                    item.Status = 0;
                }
                else
                {
                    item.Status = 1;
                }
                item.ContactId = this._eventIndex;
                item.XData = reportraw.wXData;
                item.YData = reportraw.wYData;
                list.Add(item);
                // The second contact is only ever emitted as pressed (Status 1); a frame with its
                // bit clear produces no report for it at all.
                if ((reportraw.Status2 & 1) == 1)
                {
                    item = new TouchInputReport {
                        ContactId = (byte) (this._eventIndex + 1),
                        Status = 1,
                        XData = reportraw.wXData2,
                        YData = reportraw.wYData2
                    };
                    list.Add(item);
                }
                // Trace from index 0. With both contacts down, the result is IDs 0 and 1. If the
                // first lifts while the second stays, the result is 0 up and 1 down, and the index
                // becomes 1, so a later frame with only the first slot pressed reports it as ID 1.
                // With both lifted, the index resets to 0. Any frame with the first slot pressed
                // leaves the index unchanged.
                if (((reportraw.Status & 1) == 0) && ((reportraw.Status2 & 1) == 1))
                {
                    this._eventIndex = 1;
                }
                else if (((reportraw.Status & 1) == 0) && ((reportraw.Status2 & 1) == 0))
                {
                    this._eventIndex = 0;
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            return list.ToArray();
        }

        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown0;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown1;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXDataEcho;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYDataEcho;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status2;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown4;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown5;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2Echo;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2Echo;
        }
    }
}
