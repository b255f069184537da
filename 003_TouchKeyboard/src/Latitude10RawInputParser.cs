/*
 * Turns the start of a raw HID touch report into one touch sample. Parse copies the leading bytes
 * into an unmanaged buffer, reads the packed structure from it and moves status, contact id and
 * coordinates into a TouchInputReport. The properties give a coordinate ceiling of 4095 per axis
 * and a report length of 18 bytes.
 */
using System;
using TouchKeyboard;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    internal class Latitude10RawInputParser : IRawInputParser
    {
        /// <summary>
        /// Pack = 1 removes padding, so the five fields fill 1+1+1+4+4 = 11 consecutive bytes, the
        /// count copied in Parse.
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
        };

        TouchInputReport[] IRawInputParser.Parse(ref byte[] RawHIDData)
        {
            TouchInputReport rep;
            rep = new TouchInputReport();

            int iSizeTouchInputReport = Marshal.SizeOf(typeof(TouchInputReportLatitude10));
            IntPtr ptrTouchInputReport = IntPtr.Zero;
            try
            {
                ptrTouchInputReport = Marshal.AllocHGlobal(iSizeTouchInputReport);
                // Only the first 11 bytes are copied. A shorter array makes Marshal.Copy throw,
                // and the finally block still frees the buffer.
                Marshal.Copy(RawHIDData, 0, ptrTouchInputReport, 11);
                TouchInputReportLatitude10 rawReport = (TouchInputReportLatitude10)Marshal.PtrToStructure(ptrTouchInputReport, typeof(TouchInputReportLatitude10));
                rep.Status = rawReport.bStatus;
                rep.ContactId = rawReport.ContactId;
                rep.XData = rawReport.wXData;
                rep.YData = rawReport.wYData;
            }
            finally
            {
                if (ptrTouchInputReport != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrTouchInputReport);
                }
            }

            // ReportID is not passed on, and the result always holds exactly one contact.
            return new TouchInputReport[] { rep };
        }

        public int MaxX
        {
            get
            {
                return 4095;
            }
        }

        public int MaxY
        {
            get
            {
                return 4095;
            }
        }

        public int RawHidDataLength
        {
            get
            {
                return 18;
            }
        }
    }
}
