/*
 * Decodes one 27-byte raw HID touch report into a single TouchInputReport by copying the bytes
 * into unmanaged memory and marshalling them onto a packed struct. Only the status bit, the low
 * bit of the contact byte and the first X and Y values are used; the echo and filler fields are
 * read but ignored. MaxX and MaxY return 9600 and 7184.
 */
namespace TouchKeyboard
{
    using System;
    using System.Runtime.InteropServices;

    internal class SurfacePro3RawInputParser : IRawInputParser
    {
        TouchInputReport[] IRawInputParser.Parse(ref byte[] RawHIDData)
        {
            TouchInputReport report = new TouchInputReport();
            int length = Marshal.SizeOf(typeof(TouchInputReportNTrig));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(length);
                // 27 bytes is exactly the packed struct size (1+2+1+1+1+2+2+2+2+4+4+1+4), so the
                // whole allocation is written before PtrToStructure reads it.
                Marshal.Copy(RawHIDData, 0, ptr, this.RawHidDataLength);
                TouchInputReportNTrig reportntrig = (TouchInputReportNTrig) Marshal.PtrToStructure(ptr, typeof(TouchInputReportNTrig));
                report.Status = (byte) (reportntrig.bStatus & 1);
                // Masking to bit 0 limits ContactId to 0 or 1: a contact byte of 2 becomes 0 and 3
                // becomes 1.
                report.ContactId = (byte) (reportntrig.ContactId & 1);
                report.XData = reportntrig.wXData;
                report.YData = reportntrig.wYData;
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            return new TouchInputReport[] { report };
        }

        public int MaxX
        {
            get
            {
                return 9600;
            }
        }

        public int MaxY
        {
            get
            {
                return 7184;
            }
        }

        public int RawHidDataLength
        {
            get
            {
                return 27;
            }
        }

        /// <summary>
        /// Pack=1 removes padding, so the fields sit at fixed offsets: status at byte 3, contact at
        /// 4, X at 6 and Y at 10. Each 16-bit value is read in the machine's byte order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct TouchInputReportNTrig
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Header;
            [MarshalAs(UnmanagedType.U2)]
            public ushort ReportID;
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
            public uint Dummy3;
            [MarshalAs(UnmanagedType.U4)]
            public uint Dummy4;
            [MarshalAs(UnmanagedType.U1)]
            public byte DummyX;
            [MarshalAs(UnmanagedType.U4)]
            public uint Dummy5;
        }
    }
}
