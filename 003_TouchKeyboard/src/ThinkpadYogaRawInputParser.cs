/*
 * Turns one raw HID buffer into one or two touch reports. The parser copies the start of the
 * buffer into unmanaged memory, marshals it into a packed struct and reads two contact slots from
 * it. Contact IDs are taken from _eventIndex, which persists between calls and is updated after
 * each parse. Each instance therefore carries state, and reports must be passed to it in the order
 * they arrive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    class ThinkpadYogaRawInputParser : IRawInputParser
    {
        public int RawHidDataLength
        {
            get { return 116; }
        }

        public int MaxX
        {
            get { return 3516; }
        }

        public int MaxY
        {
            get { return 1980; }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> reports = new List<TouchInputReport>();
            // The packed struct is 23 bytes, so only the first 23 of the 116-byte report are read.
            // A buffer shorter than that makes Marshal.Copy throw, and the finally block still
            // frees the memory.
            int report_size = Marshal.SizeOf(typeof(TouchInputReportRaw));

            IntPtr reportPointer = IntPtr.Zero;
            try
            {
                reportPointer = Marshal.AllocHGlobal(report_size);
                Marshal.Copy(RawHID, 0, reportPointer, report_size);
                TouchInputReportRaw rawReport = (TouchInputReportRaw)Marshal.PtrToStructure(reportPointer, typeof(TouchInputReportRaw));

                // extract touch inputs
                TouchInputReport temp;

                temp = new TouchInputReport();
                // Bit 0 of the first slot's status byte is reduced to 0 or 1, so any higher bits
                // are ignored.
                if ((rawReport.Status & 0x1) == 0)
                {
                    temp.Status = 0;
                }
                else
                {
                    temp.Status = 1;
                }
                temp.ContactId = _eventIndex;
                temp.XData = rawReport.wXData;
                temp.YData = rawReport.wYData;
                reports.Add(temp);

                // The second slot is reported only while its bit 0 is set, and it is always
                // reported with status 1.
                if ((rawReport.Status2 & 0x1) == 0x1)
                {
                    temp = new TouchInputReport();
                    temp.ContactId = (Byte)(_eventIndex + 1);
                    temp.Status = 1;
                    temp.XData = rawReport.wXData2;
                    temp.YData = rawReport.wYData2;

                    reports.Add(temp);
                }

                // Example: both slots down gives IDs 0 and 1. If the first slot then lifts while
                // the second stays down, the index becomes 1, so the next report's first slot gets
                // ID 1 and its second slot gets ID 2. When both slots are up, the index is reset
                // to 0.
                if ((rawReport.Status & 0x1) == 0 && (rawReport.Status2 & 0x1) == 0x1)
                {
                    _eventIndex = 1;
                }
                else if ((rawReport.Status & 0x1) == 0 && (rawReport.Status2 & 0x1) == 0x0)
                {
                    _eventIndex = 0;
                }
            }
            finally
            {
                if (reportPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(reportPointer);
                }
            }

            return reports.ToArray();
        }

        /// <summary>
        /// With Pack = 1 there is no padding, so field order and widths must match the report's
        /// byte layout exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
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
            public UInt16 wXData;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXDataEcho;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYDataEcho;

            [MarshalAs(UnmanagedType.U1)]
            public byte Status2;

            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown4;

            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown5;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData2;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData2Echo;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData2;

            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData2Echo;
        }

        /// <summary>
        /// Base contact ID for the first slot, carried from one Parse call to the next.
        /// </summary>
        private byte _eventIndex = 0;
    }
}
