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
            int cb = Marshal.SizeOf(typeof(TouchInputReportLaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(cb);
                Marshal.Copy(RawHID, 0, ptr, cb);
                TouchInputReportLaw structLaw = (TouchInputReportLaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportLaw));
                TouchInputReport IR = new TouchInputReport();
                if ((structLaw.state1 & 1) == 0)
                {
                    IR.Status = 0;
                }
                else
                {
                    IR.Status = 1;
                }
                IR.ContactId = 0;
                IR.XData = (uint)structLaw.X1;
                IR.YData = (uint)structLaw.Y1;
                parsedTouchInputReport.Add(IR);

                if (structLaw.state2 != 0)
                {
                    IR = new TouchInputReport();
                    IR.ContactId = 1;
                    if ((structLaw.state2 & 1) == 0)
                    {
                        IR.Status = 0;
                    }
                    else
                    {
                        IR.Status = 1;
                    }
                    IR.XData = (uint)structLaw.X2;
                    IR.YData = (uint)structLaw.Y2;
                    parsedTouchInputReport.Add(IR);
                }
            }
            finally
            {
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

        public int RawHidDataLength
        {
            get { return 60; }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TouchInputReportLaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny0;
            // First Finger
            [MarshalAs(UnmanagedType.U1)]
            public byte state1;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny1;
            [MarshalAs(UnmanagedType.U2)]
            public short X1;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny3;
            [MarshalAs(UnmanagedType.U2)]
            public short Y1;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummny4;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny5;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny6;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny7;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummny8;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny9;
            // Second Finger
            [MarshalAs(UnmanagedType.U1)]
            public byte state2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny10;
            [MarshalAs(UnmanagedType.U2)]
            public short X2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny11;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny12;
            [MarshalAs(UnmanagedType.U2)]
            public short Y2;

            [MarshalAs(UnmanagedType.U1)]
            public byte dummny13;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummny14;
        }
    }
}
