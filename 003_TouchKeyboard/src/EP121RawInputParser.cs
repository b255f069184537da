/*
 * Turns one raw HID touch report into a single TouchInputReport. The bytes are copied into a block
 * of unmanaged memory and marshalled onto a packed struct. Bit 0 of the second byte becomes
 * Status, and the next two 16-bit values become X and Y. MaxX and MaxY return a fixed limit of
 * 32752 for both axes.
 */
namespace TouchKeyboard
{
    using System;
    using System.Runtime.InteropServices;

    internal class EP121RawInputParser : IRawInputParser
    {
        TouchInputReport[] IRawInputParser.Parse(ref byte[] RawHIDData)
        {
            TouchInputReport report = new TouchInputReport();
            int length = Marshal.SizeOf(typeof(TouchInputReportEP121));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(length);
                // Copies RawHidDataLength (6) bytes, which equals the packed struct size 1+1+2+2,
                // so the block is filled exactly. An input array shorter than 6 bytes makes
                // Marshal.Copy throw.
                Marshal.Copy(RawHIDData, 0, ptr, this.RawHidDataLength);
                TouchInputReportEP121 reportep = (TouchInputReportEP121) Marshal.PtrToStructure(ptr, typeof(TouchInputReportEP121));
                // Only bit 0 survives, so Status is 0 or 1: a byte of 0x03 gives 1 and 0x02 gives
                // 0. ContactId is never assigned here, so it keeps its default of zero.
                report.Status = (byte) (reportep.StatusAndID & 1);
                report.XData = reportep.wXData;
                report.YData = reportep.wYData;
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
                return 32752;
            }
        }

        public int MaxY
        {
            get
            {
                return 32752;
            }
        }

        public int RawHidDataLength
        {
            get
            {
                return 6;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct TouchInputReportEP121
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown;
            [MarshalAs(UnmanagedType.U1)]
            public byte StatusAndID;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;
        }
    }
}
