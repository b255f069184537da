/*
 * Decodes a raw HID report with up to two contacts into one or two TouchInputReports by
 * marshalling the first 33 bytes onto a packed struct. The first slot is always returned as
 * contact 0; the second is returned as contact 1 unless its status byte is 0xFF. Status in each
 * case is bit 0 of the slot's status byte, and the echo and unknown fields are ignored. MaxX and
 * MaxY return 9600 and 7200.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    internal class VAIO11RawInputParser : IRawInputParser
    {
        public int RawHidDataLength
        {
            get
            {
                return 46;
            }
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
                return 7200;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> list = new List<TouchInputReport>();
            int length = Marshal.SizeOf(typeof(TouchInputReportVaio11));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(length);
                // Copies the struct size (33 bytes) rather than RawHidDataLength (46), so the
                // remaining bytes of a 46-byte report are not read. A buffer shorter than 33 bytes
                // makes Marshal.Copy throw.
                Marshal.Copy(RawHID, 0, ptr, length);
                TouchInputReportVaio11 reportvaio = (TouchInputReportVaio11) Marshal.PtrToStructure(ptr, typeof(TouchInputReportVaio11));
                TouchInputReport item = new TouchInputReport();
                if ((reportvaio.Status & 1) == 0)
                {
                    item.Status = 0;
                }
                else
                {
                    item.Status = 1;
                }
                // IDs are fixed by slot position rather than read from the report.
                item.ContactId = 0;
                item.XData = reportvaio.wXData;
                item.YData = reportvaio.wYData;
                list.Add(item);
                // 0xFF is tested before the status bit because its bit 0 is also set. 0xFF gives
                // one report only, 0x01 adds a pressed second contact, and 0x00 adds a released
                // one.
                if (reportvaio.Status2 != 0xff)
                {
                    item = new TouchInputReport {
                        ContactId = 1
                    };
                    if ((reportvaio.Status2 & 1) == 0)
                    {
                        item.Status = 0;
                    }
                    else
                    {
                        item.Status = 1;
                    }
                    item.XData = reportvaio.wXData2;
                    item.YData = reportvaio.wYData2;
                    list.Add(item);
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

        /// <summary>
        /// Packed with no padding: status sits at byte 3, X at 6, Y at 10, the second status at 23,
        /// X2 at 25 and Y2 at 29.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct TouchInputReportVaio11
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown0;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown1;
            [MarshalAs(UnmanagedType.U1)]
            public byte TouchCount;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown3;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown4;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXDataEcho;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYDataEcho;
            [MarshalAs(UnmanagedType.U4)]
            public int Unknonws1;
            [MarshalAs(UnmanagedType.U4)]
            public int Unknonws2;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknows3;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status2;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown5;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXDataEcho2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYDataEcho2;
        }
    }
}
