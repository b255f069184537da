/*
 * Decodes a fixed-layout HID touch report with up to two fingers into TouchInputReport entries.
 * Parse copies the start of the byte array into unmanaged memory and maps it onto the packed
 * private struct. It always builds a report for the first finger, and builds a second only when
 * the second finger's state byte is non-zero. The unmanaged buffer lasts one call and is freed in
 * finally.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal class CubeMixPlusRawInputParser : IRawInputParser
    {
        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> parsedTouchInputReport = new List<TouchInputReport>();
            // With Pack = 1 the struct has no padding, so cb is the sum of its field sizes, 25.
            // Only that many leading bytes of RawHID are read, and the array must hold at least
            // 25.
            int cb = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(cb);
                Marshal.Copy(RawHID, 0, ptr, cb);
                TouchInputReportRaw rawReport = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();
                // Only bit 0 of the state byte sets Status, so a state of 3 gives 1 and a state of
                // 2 gives 0.
                if ((rawReport.state1 & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                // The first finger is added even when its state bit is clear, and it always gets
                // contact id 0.
                report.ContactId = 0;
                report.XData = (uint)rawReport.X1;
                report.YData = (uint)rawReport.Y1;
                parsedTouchInputReport.Add(report);

                // A zero state byte means there is no second finger. Any other value adds a report
                // with contact id 1, whose Status also comes from bit 0 only.
                if (rawReport.state2 != 0)
                {
                    report = new TouchInputReport();
                    report.ContactId = 1;
                    if ((rawReport.state2 & 1) == 0)
                    {
                        report.Status = 0;
                    }
                    else
                    {
                        report.Status = 1;
                    }
                    report.XData = (uint)rawReport.X2;
                    report.YData = (uint)rawReport.Y2;
                    parsedTouchInputReport.Add(report);
                }
            }
            finally
            {
                // AllocHGlobal may throw before ptr is assigned, so this check avoids freeing a
                // zero pointer.
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            return parsedTouchInputReport.ToArray();
        }

        public int MaxX
        {
            get
            {
                return 1920;
            }
        }

        public int MaxY
        {
            get
            {
                return 1080;
            }
        }

        /// <summary>
        /// This is longer than the 25 bytes Parse actually reads.
        /// </summary>
        public int RawHidDataLength
        {
            get { return 60; }
        }

        /// <summary>
        /// Field offsets are state1 1, X1 3, Y1 7, state2 16, X2 18 and Y2 22. The dummy fields
        /// only hold positions.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy0;
            // First Finger
            [MarshalAs(UnmanagedType.U1)]
            public byte state1;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy1;
            [MarshalAs(UnmanagedType.U2)]
            public short X1;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy3;
            [MarshalAs(UnmanagedType.U2)]
            public short Y1;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummy4;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy5;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy6;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy7;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummy8;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy9;
            // Second Finger
            [MarshalAs(UnmanagedType.U1)]
            public byte state2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy10;
            [MarshalAs(UnmanagedType.U2)]
            public short X2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy11;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy12;
            [MarshalAs(UnmanagedType.U2)]
            public short Y2;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummy13;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy14;
        }
    }
}
