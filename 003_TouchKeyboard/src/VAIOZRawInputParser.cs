/*
 * Decodes a single-contact 27-byte HID report into one TouchInputReport, with a 9600 by 7200
 * coordinate range. Parse is an explicit interface implementation, so it is callable only through
 * IRawInputParser. It copies the report into unmanaged memory and maps it onto the packed
 * TouchInputReportNTrig struct.
 */
namespace TouchKeyboard
{
    using System;
    using System.Runtime.InteropServices;

    internal class VAIOZRawInputParser : IRawInputParser
    {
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
                return 7200;
            }
        }

        public int RawHidDataLength
        {
            get { return 27; }
        }

        TouchInputReport[] IRawInputParser.Parse(ref Byte[] RawHIDData)
        {
            TouchInputReport touchInputReport = new TouchInputReport();
            // The packed struct's fields add up to 27 bytes, equal to RawHidDataLength, so the
            // copy below fills the buffer exactly. The input array must hold at least 27 bytes.
            int cb = Marshal.SizeOf(typeof(TouchInputReportNTrig));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(cb);
                Marshal.Copy(RawHIDData, 0, ptr, RawHidDataLength);
                TouchInputReportNTrig rawReport = (TouchInputReportNTrig)Marshal.PtrToStructure(ptr, typeof(TouchInputReportNTrig));
                // Status and ContactId both keep only bit 0, so the contact id is always 0 or 1
                // and other bits in those bytes are ignored.
                touchInputReport.Status = (byte)(rawReport.bStatus & 1);
                touchInputReport.ContactId = (byte)(rawReport.ContactId & 1);
                touchInputReport.XData = rawReport.wXData;
                touchInputReport.YData = rawReport.wYData;
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            // Exactly one report is returned per call, whatever its status.
            return new TouchInputReport[] { touchInputReport };
        }

        /// <summary>
        /// With Pack = 1 the offsets are bStatus 3, ContactId 4, wXData 6 and wYData 10. The echo
        /// and dummy fields only hold positions.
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
