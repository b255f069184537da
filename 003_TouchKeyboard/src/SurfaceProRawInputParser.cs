/*
 * Decodes a HID report holding up to five 11-byte contact records into TouchInputReport entries.
 * The contact count is read from byte 58 and capped at five. Each record is marshalled through its
 * own short-lived unmanaged buffer into the packed TouchInputReportAtiv struct. Records whose
 * status byte is zero are dropped.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal class SurfaceProRawInputParser : IRawInputParser
    {
        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> parsedTouchInputReport = new List<TouchInputReport>();
            // Byte 58 is the last byte of the 59-byte report and holds the contact count. The cap
            // keeps reads within the first 55 bytes.
            int sizeOfReport = RawHID[58];
            if (sizeOfReport > 5)
            {
                sizeOfReport = 5;
            }
            for (int i = 0; i < sizeOfReport; ++i)
            {
                int sizeofT = Marshal.SizeOf(typeof(TouchInputReportAtiv));
                IntPtr ptr = IntPtr.Zero;
                try
                {
                    ptr = Marshal.AllocHGlobal(sizeofT);
                    // Record i starts at offset i * 11, matching the 11-byte packed struct. For
                    // example, the third contact is read from bytes 22 to 32.
                    Marshal.Copy(RawHID, i * 11, ptr, 11);
                    TouchInputReportAtiv tpr = (TouchInputReportAtiv)Marshal.PtrToStructure(ptr, typeof(TouchInputReportAtiv));
                    TouchInputReport touchInputReport = new TouchInputReport();
                    if ((tpr.Status & 1) == 0)
                    {
                        touchInputReport.Status = 0;
                    }
                    else
                    {
                        touchInputReport.Status = 1;
                    }
                    // Bits 3 to 6 of Status hold the contact number plus one, while bit 0 sets
                    // Status above. For example, Status 0x11 gives (16 >> 3) - 1 = 1.
                    touchInputReport.ContactId = (byte)(((tpr.Status & 120) >> 3) - 1);
                    touchInputReport.XData = tpr.wXData;
                    touchInputReport.YData = tpr.wYData;
                    // Only records with a non-zero status byte reach the output, so the result can
                    // be shorter than the count.
                    if (tpr.Status != 0)
                    {
                        parsedTouchInputReport.Add(touchInputReport);
                    }
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(ptr);
                    }
                }
            }
            return parsedTouchInputReport.ToArray();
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
                return  4095;
            }
        }

        public int RawHidDataLength
        {
            get { return 59; }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportAtiv
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown1;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXDataGost;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYDataGoast;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown3;
        }
    }
}
