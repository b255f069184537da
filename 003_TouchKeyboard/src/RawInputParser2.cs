/*
 * Three IRawInputParser implementations turn a raw HID touch report held in a byte array into one
 * or two TouchInputReport entries. Each entry has contact id 0 or 1, bit 0 of a status byte as
 * Status, and X and Y values whose maxima the MaxX and MaxY properties give. Each Parse copies
 * bytes from fixed offsets into unmanaged memory, maps them onto a packed struct with
 * Marshal.PtrToStructure, and frees the memory in a finally block. The parsers differ in struct
 * layout, in where the second contact lies and in how its presence is detected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    class SurfacePro4RawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed to 1 byte, the struct is 16 bytes: Status at offset 4, X at 8-9 and Y at 12-13.
        /// Multi-byte fields are read in machine byte order, so on little-endian the bytes
        /// 0x12,0x05 at offsets 8-9 give X = 0x0512 = 1298.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportSurfacePro4
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown0;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown1;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknownx;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknownxx;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown2;
            [MarshalAs(UnmanagedType.U1)]
            public byte TouchID;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown4;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXDataCopy;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYDataCopy;
        }

        /// <summary>
        /// One byte read from index 204 of the report; Parse adds a second contact only when it is
        /// above 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportSurfacePro4Sub
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte TouchCount;
        }

        /// <summary>
        /// Parse does not clamp X or Y to these maxima.
        /// </summary>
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
            get
            {
                // Parse reads up to index 204, so a shorter array makes Marshal.Copy throw.
                return 212;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> result = new List<TouchInputReport>();
            {
                int iSize = Marshal.SizeOf(typeof(TouchInputReportSurfacePro4));
                int iSubSize = Marshal.SizeOf(typeof(TouchInputReportSurfacePro4Sub));

                IntPtr pBuffer = IntPtr.Zero;
                IntPtr pSubBuffer = IntPtr.Zero;

                try
                {
                    TouchInputReport report = new TouchInputReport();
                    pSubBuffer = Marshal.AllocHGlobal(iSubSize);
                    // 205 - 1 is index 204. The sub buffer is freed only in the finally block.
                    Marshal.Copy(RawHID, 205 - 1, pSubBuffer, iSubSize);
                    var sub = (TouchInputReportSurfacePro4Sub)Marshal.PtrToStructure(pSubBuffer, typeof(TouchInputReportSurfacePro4Sub));
                    {
                        pBuffer = Marshal.AllocHGlobal(iSize);
                        Marshal.Copy(RawHID, 0, pBuffer, iSize);
                        var raw = (TouchInputReportSurfacePro4)Marshal.PtrToStructure(pBuffer, typeof(TouchInputReportSurfacePro4));

                        // Only bit 0 counts: a status of 0x07 gives 1 and 0x06 gives 0.
                        if ((raw.Status & 0x01) == 0)
                            report.Status = 0;
                        else
                            report.Status = 1;
                        report.ContactId = 0;
                        report.XData = raw.wXData;
                        report.YData = raw.wYData;

                        result.Add(report);
                    }

                    // Freed and zeroed at once, so the second contact can reuse pBuffer and the
                    // finally block does not free it twice.
                    if (pBuffer != IntPtr.Zero) Marshal.FreeHGlobal(pBuffer);
                    pBuffer = IntPtr.Zero;

                    // A count of 0 or 1 still leaves the first contact in the result, so whenever
                    // Parse returns, the result has at least one entry.
                    if (sub.TouchCount > 1)
                    {
                        report = new TouchInputReport();

                        pBuffer = Marshal.AllocHGlobal(iSize);
                        // The second contact uses the same 16-byte layout starting at index 20:
                        // status at 24, X at 28-29 and Y at 32-33.
                        Marshal.Copy(RawHID, 21 - 1, pBuffer, iSize);
                        var raw = (TouchInputReportSurfacePro4)Marshal.PtrToStructure(pBuffer, typeof(TouchInputReportSurfacePro4));

                        if ((raw.Status & 0x01) == 0)
                            report.Status = 0;
                        else
                            report.Status = 1;
                        report.ContactId = 1;
                        report.XData = raw.wXData;
                        report.YData = raw.wYData;

                        if (pBuffer != IntPtr.Zero) Marshal.FreeHGlobal(pBuffer);
                        pBuffer = IntPtr.Zero;

                        result.Add(report);
                    }
                }
                finally 
                {
                    if (pBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pBuffer);
                    }
                    if (pSubBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pSubBuffer);
                    }
                }
            }
            return result.ToArray();
        }
    }

    class IWork11RawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed, the struct is 25 bytes. The first contact has its status at offset 1, X at 3-4
        /// and Y at 7-8. The second has its status at 15, X at 17-18 and Y at 21-22. The other
        /// fields are read but never used.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchInputReportiWork11Raw
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown0;
            [MarshalAs(UnmanagedType.U1)]
            public byte Status;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown1;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXDataDummy;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYDataDummy;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wDummy1;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wDummy2;

            [MarshalAs(UnmanagedType.U1)]
            public byte Status2;
            [MarshalAs(UnmanagedType.U1)]
            public byte Unknown2;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData2;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wXData2Dummy;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData2;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wYData2Dummy;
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
                return 1070;
            }
        }

        /// <summary>
        /// Parse itself reads only the first 25 bytes of a report of this length.
        /// </summary>
        public int RawHidDataLength
        {
            get
            {
                return 60;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> result = new List<TouchInputReport>();
            {
                int iSize = Marshal.SizeOf(typeof(TouchInputReportiWork11Raw));

                IntPtr pBuffer = IntPtr.Zero;

                try
                {
                    pBuffer = Marshal.AllocHGlobal(iSize);
                    // The whole struct comes from the start of the array, so RawHID must hold at
                    // least 25 bytes or the copy throws.
                    Marshal.Copy(RawHID, 0, pBuffer, iSize);
                    var raw = (TouchInputReportiWork11Raw)Marshal.PtrToStructure(pBuffer, typeof(TouchInputReportiWork11Raw));

                    TouchInputReport report = new TouchInputReport();
                    if ((raw.Status & 0x01) == 0)
                        report.Status = 0;
                    else
                        report.Status = 1;
                    report.ContactId = 0;
                    report.XData = raw.wXData;
                    report.YData = raw.wYData;

                    result.Add(report);
                    // A second X of 0x0FFF (4095) counts as no second contact; any other value
                    // adds one, with its own status bit.
                    if (raw.wXData2 != 0x0FFF)
                    {
                        report = new TouchInputReport();
                        report.ContactId = 1;

                        if ((raw.Status2 & 0x01) == 0)
                            report.Status = 0;
                        else
                            report.Status = 1;

                        report.XData = raw.wXData2;
                        report.YData = raw.wYData2;

                        result.Add(report);
                    }
                }
                finally
                {
                    if (pBuffer != IntPtr.Zero) Marshal.FreeHGlobal(pBuffer);
                }
            }
            return result.ToArray();
        }
    }


    class MatebookRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed, the struct is 17 bytes. The first contact has its status at offset 3, X at 6-7
        /// and Y at 8-9. The second has its status at 10, X at 13-14 and Y at 15-16. X and Y are
        /// signed shorts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy0;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy3;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy5;
            [MarshalAs(UnmanagedType.U1)]
            public byte bStatus;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy9;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy11;
            [MarshalAs(UnmanagedType.U2)]
            public short wXData;
            [MarshalAs(UnmanagedType.U2)]
            public short wYData;

            [MarshalAs(UnmanagedType.U1)]
            public byte bStatus2;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy19;
            [MarshalAs(UnmanagedType.U1)]
            public byte dummy21;
            [MarshalAs(UnmanagedType.U2)]
            public short wXData2;
            [MarshalAs(UnmanagedType.U2)]
            public short wYData2;

        }

        public int MaxX
        {
            get
            {
                return 10159;
            }
        }

        public int MaxY
        {
            get
            {
                return 6771;
            }
        }

        public int RawHidDataLength
        {
            get
            {
                // Parse reads only the first 17 bytes of a report of this length.
                return 40;
            }
        }

        public TouchInputReport[] Parse(ref byte[] RawHID)
        {
            List<TouchInputReport> result = new List<TouchInputReport>();
            {
                int iSize = Marshal.SizeOf(typeof(TouchInputReportRaw));

                IntPtr pBuffer = IntPtr.Zero;

                try
                {
                    pBuffer = Marshal.AllocHGlobal(iSize);
                    // 1 - 1 is offset 0, so the array must hold at least 17 bytes.
                    Marshal.Copy(RawHID, 1 - 1, pBuffer, iSize);
                    var raw = (TouchInputReportRaw)Marshal.PtrToStructure(pBuffer, typeof(TouchInputReportRaw));

                    TouchInputReport report = new TouchInputReport();
                    if ((raw.bStatus & 0x01) == 0)
                        report.Status = 0;
                    else
                        report.Status = 1;
                    report.ContactId = 0;
                    // The short is sign-extended by the cast, so the bytes 0xFF,0xFF would give
                    // 4294967295; values from 0 to 32767, which covers MaxX and MaxY, pass through
                    // unchanged.
                    report.XData = (uint)raw.wXData;
                    report.YData = (uint)raw.wYData;


                    result.Add(report);
                    // Here an X of 0 means there is no second contact, unlike the 0x0FFF check in
                    // the previous parser.
                    if (raw.wXData2 != 0x0)
                    {
                        report = new TouchInputReport();
                        report.ContactId = 1;

                        if ((raw.bStatus2 & 0x01) == 0)
                            report.Status = 0;
                        else
                            report.Status = 1;

                        report.XData = (uint)raw.wXData2;
                        report.YData = (uint)raw.wYData2;

                        result.Add(report);

                    }
                }
                finally
                {
                    if (pBuffer != IntPtr.Zero) Marshal.FreeHGlobal(pBuffer);
                }
            }
            return result.ToArray();
        }
    }
}
