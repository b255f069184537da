/*
 * Decodes a raw HID report with up to two contacts into one or two TouchInputReports by
 * marshalling the first 17 bytes onto a packed struct. Contact IDs come from the report's own
 * touch-ID bytes, shifted down by one, and status is bit 0 of each slot's status byte. The second
 * contact is added only when its ID byte is nonzero. MaxX and MaxY return 8676 and 5424.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    internal class WQ1RawInputParser : IRawInputParser
    {
        public int MaxX
        {
            get
            {
                return 8676;
            }
        }

        public int MaxY
        {
            get
            {
                return 5424;
            }
        }

        public int RawHidDataLength
        {
            get
            {
                return 19;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> list = new List<TouchInputReport>();
            int length = Marshal.SizeOf(typeof(TouchInputReportWQ1));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(length);
                // Copies the struct size (17 bytes), which is less than RawHidDataLength (19), so
                // the last two bytes are not read.
                Marshal.Copy(RawHID, 0, ptr, length);
                TouchInputReportWQ1 reportwq = (TouchInputReportWQ1) Marshal.PtrToStructure(ptr, typeof(TouchInputReportWQ1));
                TouchInputReport item = new TouchInputReport();
                byte status = reportwq.Status;
                if ((status & 1) == 0)
                {
                    item.Status = 0;
                }
                else
                {
                    item.Status = 1;
                }
                // Subtracting one maps ID 1 to contact 0 and ID 2 to contact 1. An ID byte of 0
                // wraps to 255 in the default unchecked context, which TouchInputForm then ignores
                // as beyond its ten slots.
                item.ContactId = (byte) (reportwq.TouchID - 1);
                item.XData = reportwq.wXData;
                item.YData = reportwq.wYData;
                list.Add(item);
                // A zero second ID means there is no second contact, so only one report is
                // returned.
                if (reportwq.TouchID_2 != 0)
                {
                    item = new TouchInputReport {
                        ContactId = (byte) (reportwq.TouchID_2 - 1)
                    };
                    status = reportwq.Status2;
                    if ((status & 1) == 0)
                    {
                        item.Status = 0;
                    }
                    else
                    {
                        item.Status = 1;
                    }
                    item.XData = reportwq.wXData2;
                    item.YData = reportwq.wYData2;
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
        /// Packed with no padding: status at byte 3, ID at 4, X at 6, Y at 8, then status 2 at 10,
        /// ID 2 at 11, X2 at 13 and Y2 at 15. Unlike the other layouts, X and Y have no echo
        /// copies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct TouchInputReportWQ1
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
            public byte TouchID;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown3;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status2;
            [MarshalAs(UnmanagedType.U1)]
            public byte TouchID_2;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown3_2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2;
            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2;
        }
    }
}
