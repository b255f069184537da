namespace TouchKeyboard
{
    /// <summary>
    /// Turns one HID report of a touch digitizer into the touches it holds; RawTouchInput picks
    /// the parser of the set profile by its class name.
    /// </summary>
    internal interface IRawInputParser
    {
        TouchInputReport[] Parse(ref byte[] RawHID);

        int MaxX { get; }

        int MaxY { get; }

        /// <summary>
        /// The report length the parser reads.
        /// </summary>
        int RawHidDataLength { get; }
    }

    /// <summary>
    /// One touch of a report: Status 1 while touching, 0 on lift.
    /// </summary>
    public class TouchInputReport
    {
        public byte Status;
        public byte ContactId;
        public uint XData;
        public uint YData;
    }
}
