/*
 * Decodes one contact from the first 11 bytes of an 18-byte HID report into a TouchInputReport,
 * swapping and mirroring the device's axes. Parse maps the bytes onto the packed
 * TouchInputReportLatitude10 struct through a per-call unmanaged buffer and always returns a
 * single report.
 */
namespace TouchKeyboard
{
    using System;
    using System.Runtime.InteropServices;

    internal class VivoTab8RawInputParser : IRawInputParser
    {
        public int MaxX
        {
            get
            {
                return 2047;
            }
        }

        public int MaxY
        {
            get
            {
                return 2047;
            }
        }

        public int RawHidDataLength
        {
            get { return 18; }
        }

        TouchInputReport[] IRawInputParser.Parse(ref Byte[] RawHIDData)
        {
            TouchInputReport touchInputReport = new TouchInputReport();
            int cb = Marshal.SizeOf(typeof(TouchInputReportLatitude10));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(cb);
                Marshal.Copy(RawHIDData, 0, ptr, 11);
                TouchInputReportLatitude10 rawReport = (TouchInputReportLatitude10)Marshal.PtrToStructure(ptr, typeof(TouchInputReportLatitude10));
                // Status and ContactId are copied as whole bytes, without masking.
                touchInputReport.Status = rawReport.bStatus;
                touchInputReport.ContactId = rawReport.ContactId;
                // The axes are swapped and the new Y is mirrored against MaxX. For example, raw X
                // 47 and raw Y 900 give XData 900 and YData 2047 - 47 = 2000.
                touchInputReport.XData = rawReport.wYData;
                touchInputReport.YData = (uint)((long)MaxX - rawReport.wXData);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            return new TouchInputReport[] { touchInputReport };
        }

        /// <summary>
        /// Pack = 1 gives 11 bytes: ReportID, bStatus and ContactId at offsets 0 to 2, then the
        /// 4-byte X at 3 and the 4-byte Y at 7.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportLatitude10
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte ReportID;
            [MarshalAs(UnmanagedType.U1)]
            public byte bStatus;
            [MarshalAs(UnmanagedType.U1)]
            public byte ContactId;
            [MarshalAs(UnmanagedType.U4)]
            public uint wXData;
            [MarshalAs(UnmanagedType.U4)]
            public uint wYData;
        }
    }
}
