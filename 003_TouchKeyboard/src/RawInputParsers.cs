/*
 * Maps one fixed-layout HID touch report from a specific device onto at most two TouchInputReport
 * records. Each Parse copies the leading bytes of the array into unmanaged memory and reads them
 * back as a packed struct. It then sets Status from a state byte and passes X and Y through
 * without scaling. The first record is always emitted; a second is added only under a rule that
 * differs per device. The Env, ThinkpadHelix and ThinkpadX1Yoga parsers keep fields between calls,
 * so one instance has to receive a device's reports in arrival order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    /// <summary>
    /// Reads a 21-byte layout with two slots and remembers whether the second slot was touching, so
    /// that it can report one lift for contact 1 when that slot's state drops to zero.
    /// </summary>
    internal class EnvXx36013bdRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Pack = 1 removes all padding, so each offset is the sum of the sizes before it: state1
        /// at byte 2, X1 at 4, Y1 at 8, state2 at 13, X2 at 15, Y2 at 19, for 21 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy2; // uint8  

            /// <summary>
            /// Read as a signed 16-bit value in the machine's byte order; the later cast to uint
            /// keeps values from 0 to 32767 as they are.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public short X1; // uint16  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy3; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy4; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short Y1; // uint16  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy5; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy6; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy7; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy8; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X2; // uint16  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy9; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy10; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short Y2; // uint16  

        };
        /// <summary>
        /// True after a report whose state2 was nonzero. A later report with state2 zero then
        /// yields exactly one synthetic lift for contact 1, and the flag is cleared.
        /// </summary>
        private bool lastState2State = false;

        public int MaxX => 3980;

        public int MaxY => 2240;

        /// <summary>
        /// Parse copies only the 21 bytes of the struct, so bytes past offset 20 of a 61-byte
        /// report are never looked at.
        /// </summary>
        public int RawHidDataLength => 61;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            List<TouchInputReport> TouchInputReports = new List<TouchInputReport>();
            // The copy length comes from the struct, not from RawHidDataLength. RawHID must hold
            // at least this many bytes, or Marshal.Copy throws; the finally block still releases
            // the buffer.
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            // Starting at Zero lets the finally block tell whether AllocHGlobal got as far as
            // returning a buffer before anything threw.
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                // PtrToStructure returns a boxed copy of the struct, so raw stays valid after the
                // buffer is freed.
                TouchInputReportRaw raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();

                // Here any nonzero byte counts as touching, not just bit 0: for example, 0x02
                // gives Status 1, while the other parsers would give 0.
                if (raw.state1 == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                // The first slot is always reported as contact 0 on this device.
                report.ContactId = 0x00;
                report.XData = (uint)raw.X1;
                report.YData = (uint)raw.Y1;

                TouchInputReports.Add(report);

                // A nonzero state2 means the second slot is active. Within this branch Status
                // comes out as 1 and the flag is set.
                if (raw.state2 != 0)
                {
                    report = new TouchInputReport();
                    report.ContactId = 0x01;
                    if (raw.state2 == 0)
                    {
                        report.Status = 0;
                        lastState2State = false;
                    }
                    else
                    {
                        report.Status = 1;
                        lastState2State = true;
                    }

                    report.XData = (uint)raw.X2;
                    report.YData = (uint)raw.Y2;

                    TouchInputReports.Add(report);
                }
                else if (lastState2State)
                {
                    // Synthetic lift for the second finger, at (0, 0). For example, state2 values
                    // 1, 1, 0, 0 give contact-1 records with Status 1, then 1, then 0, then no
                    // record.
                    report = new TouchInputReport();
                    report.ContactId = 0x01;
                    report.Status = 0;

                    report.XData = 0;
                    report.YData = 0;

                    TouchInputReports.Add(report);
                    lastState2State = false;
                }

            }
            finally
            {
                // Frees the buffer only if AllocHGlobal returned one; the pointer is still Zero if
                // allocation threw.
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Reads a 17-byte, two-slot layout. Contact ids are shifted by _eventIndex, so a touch that
    /// moves from the second slot to the first keeps the same id.
    /// </summary>
    internal class ThinkpadX1YogaRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed offsets: state0 at byte 3, X1 at 6, Y1 at 8, state1 at 11, X2 at 13, Y2 at 15.
        /// The struct is 17 bytes, of a 40-byte report.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy3; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy4; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X1; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y1; // uint16  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy5; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy6; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X2; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y2; // uint16  
        };

        public int RawHidDataLength => 40;

        /// <summary>
        /// MaxX and MaxY are constants exposed through IRawInputParser; Parse does not clamp or
        /// scale coordinates against them.
        /// </summary>
        public int MaxX => 12371;

        public int MaxY => 6959;

        /// <summary>
        /// Id given to the first slot; it starts at 0 and is updated at the end of each Parse from
        /// both slots' bit 0.
        /// </summary>
        private Byte _eventIndex;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            List<TouchInputReport> TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                TouchInputReportRaw raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();

                // Only bit 0 of the state byte decides touching; the other bits are ignored.
                if ((raw.state0 & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                // The id depends on earlier reports: it is 0 or 1, depending on the _eventIndex
                // left by the last call.
                report.ContactId = _eventIndex;
                report.XData = (uint)raw.X1;
                report.YData = (uint)raw.Y1;

                TouchInputReports.Add(report);

                // The second slot is reported only while its bit 0 is set, and then always with
                // Status 1. This parser never builds a lift record for it.
                if ((raw.state1 & 1) == 1)
                {
                    report = new TouchInputReport();
                    report.ContactId = (byte)(_eventIndex + 1);
                    report.Status = 1;

                    report.XData = (uint)raw.X2;
                    report.YData = (uint)raw.Y2;

                    TouchInputReports.Add(report);
                }

                // Trace: A down gives id 0. B joins and gives ids 0 and 1. A lifts (state0 bit 0
                // clear, state1 bit 0 set), giving id 0 Status 0 and id 1 Status 1, and the index
                // becomes 1. From then on a first-slot touch is reported as id 1. Once both bits
                // are clear, the index returns to 0; in all other cases it is left unchanged.
                if ((raw.state0 & 1) == 0 && (raw.state1 & 1) == 1)
                {
                    _eventIndex = 1;
                }
                else if ((raw.state0 & 1) == 0 && (raw.state1 & 1) == 0)
                {
                    _eventIndex = 0;
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Reads a 19-byte, two-slot layout with fixed ids 0 and 1 and keeps no state between calls.
    /// </summary>
    internal class WacomCintiqPro13RawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed offsets: State1 at byte 3, X1 at 6, Y1 at 8, State2 at 13, X2 at 15, Y2 at 17.
        /// That is 19 bytes of a 50-byte report.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte ContactID; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte State1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy3; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X1; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y1; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy4; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy5; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy6; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte State2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy7; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X2; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y2; // uint16 
        };

        public int MaxX => 11751;

        public int MaxY => 6607;

        public int RawHidDataLength => 50;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            List<TouchInputReport> TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                TouchInputReportRaw raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();

                // Bit 0 of State1 alone decides whether contact 0 is touching.
                if ((raw.State1 & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                report.ContactId = 0;
                report.XData = (uint)raw.X1;
                report.YData = (uint)raw.Y1;

                TouchInputReports.Add(report);

                // A second slot with all zeros counts as absent. If any of X2, Y2 or State2 is
                // nonzero, a record is emitted. So State2 = 0 with X2 = 300 yields contact 1 with
                // Status 0, which is a lift at its last coordinates.
                if ((raw.X2 != 0) || (raw.Y2 != 0) || (raw.State2 != 0))
                {
                    report = new TouchInputReport();
                    report.ContactId = 1;

                    if ((raw.State2 & 1) == 0)
                    {
                        report.Status = 0;
                    }
                    else
                    {
                        report.Status = 1;
                    }

                    report.XData = (uint)raw.X2;
                    report.YData = (uint)raw.Y2;

                    TouchInputReports.Add(report);
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Same rules as the Wacom parser, applied to a shorter 17-byte layout.
    /// </summary>
    internal class RaytrektabDGD08IWPRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed offsets: State1 at byte 1, X1 at 3, Y1 at 5, State2 at 11, X2 at 13, Y2 at 15.
        /// That is 17 bytes of a 54-byte report.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte State1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy1; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X1; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y1; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy3; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy4; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy5; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte State2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy6; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X2; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public short Y2; // uint16 
        };

        /// <summary>
        /// MaxY is larger than MaxX here; Parse swaps nothing and returns X and Y in the order they
        /// are read.
        /// </summary>
        public int MaxX => 800;

        public int MaxY => 1280;

        public int RawHidDataLength => 54;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            List<TouchInputReport> TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                TouchInputReportRaw raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();

                if ((raw.State1 & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                report.ContactId = 0;
                report.XData = (uint)raw.X1;
                report.YData = (uint)raw.Y1;

                TouchInputReports.Add(report);

                // As in the Wacom parser, an all-zero second slot yields no record, and any
                // nonzero field yields one whose Status comes from bit 0 of State2.
                if ((raw.X2 != 0) || (raw.Y2 != 0) || (raw.State2 != 0))
                {
                    report = new TouchInputReport();
                    report.ContactId = 1;

                    if ((raw.State2 & 1) == 0)
                    {
                        report.Status = 0;
                    }
                    else
                    {
                        report.Status = 1;
                    }

                    report.XData = (uint)raw.X2;
                    report.YData = (uint)raw.Y2;

                    TouchInputReports.Add(report);
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Reads a 19-byte layout with the same lift-tracking scheme as the Env parser, but it tests
    /// bit 0 of each state byte.
    /// </summary>
    internal class ThinkpadHelixRawInputParser : IRawInputParser
    {
        /// <summary>
        /// Packed offsets: state1 at byte 1, X1 at 2, Y1 at 6, state2 at 12, X2 at 13, Y2 at 17.
        /// That is 19 bytes of a 59-byte report.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state1; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X1; // uint16  
            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy1; // uint8  


            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy2; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short Y1; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy3; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy4; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy5; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy6; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte state2; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short X2; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy7; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte dummy8; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public short Y2; // uint16 
        };

        public int MaxX => 4095;

        public int MaxY => 4095;

        public int RawHidDataLength => 59;
        /// <summary>
        /// Set while the second slot's last nonzero state had bit 0 set. It lets one zero state2
        /// produce a single lift for contact 1.
        /// </summary>
        private bool lastState2State = false;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            List<TouchInputReport> TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                TouchInputReportRaw raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                TouchInputReport report = new TouchInputReport();

                if ((raw.state1 & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                report.ContactId = 0x00;
                report.XData = (uint)raw.X1;
                report.YData = (uint)raw.Y1;

                TouchInputReports.Add(report);

                // A nonzero state2 with bit 0 clear, for example 0x02, gives an explicit lift and
                // clears the flag, so no synthetic lift follows. State 0x01 gives a touch and sets
                // the flag.
                if (raw.state2 != 0)
                {
                    report = new TouchInputReport();
                    report.ContactId = 0x01;
                    if ((raw.state2 & 1) == 0)
                    {
                        report.Status = 0;
                        lastState2State = false;
                    }
                    else
                    {
                        report.Status = 1;
                        lastState2State = true;
                    }

                    report.XData = (uint)raw.X2;
                    report.YData = (uint)raw.Y2;

                    TouchInputReports.Add(report);
                }
                else if (lastState2State)
                {
                    // Only reached when state2 is zero just after a touching report. It emits one
                    // lift at (0, 0); for example, state2 values 1 then 0 then 0 give Status 1,
                    // then 0, then no record.
                    report = new TouchInputReport();
                    report.ContactId = 0x01;
                    report.Status = 0;

                    report.XData = 0;
                    report.YData = 0;

                    TouchInputReports.Add(report);
                    lastState2State = false;
                }

            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Reads a 17-byte layout with fixed ids 0 and 1 and no state kept between calls.
    /// </summary>
    internal class DynabookL93RawInputParser : IRawInputParser
    {
        // format of the input data (used to interpret the raw touch events)
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown1; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte TouchCount; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Status; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown2; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown3; // uint8  

            /// <summary>
            /// Unsigned fields, so the assignments to XData and YData widen without sign extension.
            /// Packed offsets: Status at byte 3, X at 6, Y at 8, Status2 at 10, X2 at 13, Y2 at 15.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte Status2; // uint8

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown4; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown5; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2; // uint16
        };

        public int MaxX => 11751;

        public int MaxY => 6611;

        /// <summary>
        /// The report is 40 bytes, and Parse reads its first 17.
        /// </summary>
        public int RawHidDataLength => 40;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            var TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                var raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                var report = new TouchInputReport();

                // Bit 0 of Status decides touching for contact 0.
                if ((raw.Status & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                report.ContactId = 0;
                report.XData = raw.wXData;
                report.YData = raw.wYData;

                TouchInputReports.Add(report);

                // Presence of the second contact depends only on its X. For example, X2 = 0 with
                // Y2 = 500 gives no record, and X2 = 1 with Status2 = 0 gives a lift for contact
                // 1.
                if (raw.wXData2 != 0)
                {
                    report = new TouchInputReport();
                    report.ContactId = 1;
                    if ((raw.Status2 & 1) == 0)
                    {
                        report.Status = 0;
                    }
                    else
                    {
                        report.Status = 1;
                    }

                    report.XData = raw.wXData2;
                    report.YData = raw.wYData2;

                    TouchInputReports.Add(report);
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }

    /// <summary>
    /// Reads a 13-byte layout with the same second-contact rule as the Dynabook parser; it keeps no
    /// state between calls.
    /// </summary>
    internal class jumper_ezpad5seRawInputParser : IRawInputParser
    {
        // format of the input data (used to interpret the raw touch events)
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct TouchInputReportRaw
        {
            /// <summary>
            /// Packed offsets: Status at byte 1, X at 3, Y at 5, Status2 at 7, X2 at 9, Y2 at 11.
            /// The struct is 13 bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown0; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Status; // uint8  

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown1; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData; // uint16 

            [MarshalAs(UnmanagedType.U1)]
            public Byte Status2; // uint8

            [MarshalAs(UnmanagedType.U1)]
            public Byte Unknown2; // uint8  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wXData2; // uint16  

            [MarshalAs(UnmanagedType.U2)]
            public ushort wYData2; // uint16
        };

        public int MaxX => 1920;

        public int MaxY => 1200;

        /// <summary>
        /// The report is 64 bytes, but Parse copies and reads only its first 13.
        /// </summary>
        public int RawHidDataLength => 64;

        public TouchInputReport[] Parse(ref Byte[] RawHID)
        {
            var TouchInputReports = new List<TouchInputReport>();
            var size = Marshal.SizeOf(typeof(TouchInputReportRaw));
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(RawHID, 0, ptr, size);
                var raw = (TouchInputReportRaw)Marshal.PtrToStructure(ptr, typeof(TouchInputReportRaw));
                var report = new TouchInputReport();

                // Bit 0 of Status decides touching; the other bits of that byte are ignored.
                if ((raw.Status & 1) == 0)
                {
                    report.Status = 0;
                }
                else
                {
                    report.Status = 1;
                }
                report.ContactId = 0;
                report.XData = raw.wXData;
                report.YData = raw.wYData;

                TouchInputReports.Add(report);

                // As in the Dynabook parser, a zero X2 means no second contact, whatever Y2 and
                // Status2 hold.
                if (raw.wXData2 != 0)
                {
                    report = new TouchInputReport();
                    report.ContactId = 1;
                    if ((raw.Status2 & 1) == 0)
                    {
                        report.Status = 0;
                    }
                    else
                    {
                        report.Status = 1;
                    }

                    report.XData = raw.wXData2;
                    report.YData = raw.wYData2;

                    TouchInputReports.Add(report);
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return TouchInputReports.ToArray();
        }
    }
}
