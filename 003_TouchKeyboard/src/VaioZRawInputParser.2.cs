/*
 * Decodes one 27-byte raw HID report into exactly one touch report. The buffer is copied into
 * unmanaged memory, marshalled into a packed struct, and its status, contact ID and coordinates
 * are copied out. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    class VaioZRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Because this is an explicit interface implementation, Parse is reachable only through an
        /// IRawInputParser reference.
        /// </summary>
        TouchInputReport[] IRawInputParser.Parse(ref byte[] RawHIDData)
        {
            TouchInputReport tempRawInput = new TouchInputReport();

            // The unmanaged struct size is 27 bytes; this matches RawHidDataLength.
            int report_size = Marshal.SizeOf(typeof(TouchInputReportNTrig));

            IntPtr reportPointer = IntPtr.Zero;

            TouchInputReportNTrig rawReport;

            try
            {
                reportPointer = Marshal.AllocHGlobal(report_size);
                // The copy length is RawHidDataLength rather than report_size, so the two must
                // stay equal. A larger length would write past the allocated block, and an input
                // buffer shorter than 27 bytes makes the copy throw.
                Marshal.Copy(RawHIDData, 0, reportPointer, RawHidDataLength);
                rawReport = (TouchInputReportNTrig)Marshal.PtrToStructure(reportPointer, typeof(TouchInputReportNTrig));

                tempRawInput.Status = (byte)(rawReport.bStatus & 0x1);
                // Masking keeps only bit 0, so IDs are limited to 0 and 1; for example, a raw
                // value of 3 becomes 1.
                tempRawInput.ContactId = (byte)(rawReport.ContactId & 0x1);
                tempRawInput.XData = rawReport.wXData;
                tempRawInput.YData = rawReport.wYData;
            }
            finally
            {
                if (reportPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(reportPointer);
                }
            }

            return new TouchInputReport[1] { tempRawInput };
        }

        public int MaxX
        {
            get { return 9600; }
        }

        public int MaxY
        {
            get { return 7200; }
        }

        public int RawHidDataLength
        {
            get { return 27; }
        }

        /// <summary>
        /// Field widths add up to 27 bytes (6 single bytes, 4 words, 3 doublewords and 1 byte), and
        /// Pack = 1 keeps the fields unpadded.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportNTrig
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Header;

            [MarshalAs(UnmanagedType.U1)]
            public byte ReportID;

            [MarshalAs(UnmanagedType.U1)]
            public byte ReportIDDummy;

            [MarshalAs(UnmanagedType.U1)]
            public byte bStatus;

            [MarshalAs(UnmanagedType.U1)]
            public byte ContactId;

            [MarshalAs(UnmanagedType.U1)]
            public byte Dummy2;

            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;

            [MarshalAs(UnmanagedType.U2)]
            public ushort wXDataEcho;

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYDataEcho;

            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Dummy3;

            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Dummy4;

            [MarshalAs(UnmanagedType.U1)]
            public byte DummyX;

            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Dummy5;
        }
    }
}
