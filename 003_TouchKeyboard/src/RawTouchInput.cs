/*
 * Registers a window for HID touch-screen raw input and turns each WM_INPUT into touch events. The
 * constructor registers the device and then sets TargetClassName, which creates the parser by
 * reflection. ProcessMessage must be fed the window's messages. It ignores anything but WM_INPUT,
 * copies the raw packet into unmanaged memory, splits its RAWHID block into fixed-size reports and
 * passes each report to the parser. Every touch report the parser yields is raised through
 * OnRawTouch. Without a parser, it reports the missing class once through OnRawTouchError and
 * drops all input.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TouchKeyboard
{
    /// <summary>
    /// Raw input from touch digitizers: registers a window for it (also while the window is not
    /// in front), reads each WM_INPUT's HID reports and hands them to the parser of the target
    /// class, raising OnRawTouch for each touch it finds.
    /// </summary>
    public class RawTouchInput
    {
        private const int WM_INPUT = 0x00FF;
        /// <summary>
        /// Passed to GetRawInputData so the copy holds the RAWINPUTHEADER followed by the device
        /// data, not the header alone.
        /// </summary>
        private const uint RID_INPUT = 0x10000003;
        private const uint RIM_TYPEHID = 2;
        private const uint RIDEV_INPUTSINK = 0x00000100;
        /// <summary>
        /// This usage page and usage pair limit the registration to touch-screen digitizers, so
        /// pens and other HID devices send no WM_INPUT here.
        /// </summary>
        private const ushort HID_USAGE_PAGE_DIGITIZER = 0x0D;
        private const ushort HID_USAGE_DIGITIZER_TOUCH_SCREEN = 0x04;

        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTDEVICE
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public uint dwFlags;
            public IntPtr hwndTarget;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTHEADER
        {
            public uint dwType;
            public uint dwSize;
            public IntPtr hDevice;
            public IntPtr wParam;
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] pRawInputDevices, uint uiNumDevices, uint cbSize);

        [DllImport("user32.dll")]
        private static extern uint GetRawInputData(IntPtr hRawInput, uint uiCommand, IntPtr pData, ref uint pcbSize, uint cbSizeHeader);

        /// <summary>
        /// One instance is raised per touch report the parser returns, so a single WM_INPUT can
        /// raise several events.
        /// </summary>
        public class TouchEventArgs : EventArgs
        {
            public TouchInputReport TouchReport;
        }

        public delegate void TouchEvent(TouchEventArgs e);

        public delegate void TouchErrorEvent(string error);

        public event TouchEvent OnRawTouch;

        public event TouchErrorEvent OnRawTouchError;

        private string _targetClassName;
        private IRawInputParser _parser;
        /// <summary>
        /// Set on the first WM_INPUT that finds no parser. Nothing shown clears it, so changing
        /// TargetClassName later does not bring the error back.
        /// </summary>
        private bool _errorRaised;

        public RawTouchInput(IntPtr hwnd, string targetClassName)
        {
            var device = new RAWINPUTDEVICE
            {
                usUsagePage = HID_USAGE_PAGE_DIGITIZER,
                usUsage = HID_USAGE_DIGITIZER_TOUCH_SCREEN,
                dwFlags = RIDEV_INPUTSINK,
                hwndTarget = hwnd
            };
            // The last argument is the marshalled size of one RAWINPUTDEVICE, which the API uses
            // to step through the array.
            RegisterRawInputDevices(new[] { device }, 1, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
            TargetClassName = targetClassName;
        }

        /// <summary>
        /// The parser's class name in this assembly; a name no class holds leaves no parser.
        /// </summary>
        public string TargetClassName
        {
            get { return _targetClassName; }
            set
            {
                _targetClassName = value;
                // The name is joined to this class's namespace. For example, "EP121RawInputParser"
                // is looked up as TouchKeyboard.EP121RawInputParser. The class must implement
                // IRawInputParser and have a public parameterless constructor for Activator to
                // build it.
                var type = typeof(RawTouchInput).Assembly.GetType(typeof(RawTouchInput).Namespace + "." + value);
                _parser = type != null && typeof(IRawInputParser).IsAssignableFrom(type) ? (IRawInputParser)Activator.CreateInstance(type) : null;
            }
        }

        public void ProcessMessage(Message m)
        {
            if (m.Msg != WM_INPUT) return;
            if (_parser == null)
            {
                // Told once: every later WM_INPUT would only repeat it.
                if (_errorRaised) return;
                _errorRaised = true;
                if (OnRawTouchError != null) OnRawTouchError("No touch parser: " + _targetClassName);
                return;
            }

            // The header is 24 bytes in a 64-bit process (two uints plus two pointers) and 16 in a
            // 32-bit one. Every offset below is measured from it.
            uint headerSize = (uint)Marshal.SizeOf(typeof(RAWINPUTHEADER));
            uint size = 0;
            // With a null buffer the call only writes the needed byte count into size. Zero means
            // there is nothing to read.
            GetRawInputData(m.LParam, RID_INPUT, IntPtr.Zero, ref size, headerSize);
            if (size == 0) return;
            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            try
            {
                // The second call returns the number of bytes it copied. Any other count leaves
                // the buffer unreliable, so the message is dropped, and finally still frees the
                // buffer.
                if (GetRawInputData(m.LParam, RID_INPUT, buffer, ref size, headerSize) != size) return;
                var header = (RAWINPUTHEADER)Marshal.PtrToStructure(buffer, typeof(RAWINPUTHEADER));
                if (header.dwType != RIM_TYPEHID) return;

                // RAWHID: the size of one report, their count, then the reports.
                int sizeHid = Marshal.ReadInt32(buffer, (int)headerSize);
                // In a 64-bit process, the report size sits at byte 24, the count at 28 and the
                // first report at 32. Report i starts at 32 + i × sizeHid.
                int count = Marshal.ReadInt32(buffer, (int)headerSize + 4);
                for (int i = 0; i < count; i++)
                {
                    // A report shorter than the parser reads is padded with zeros.
                    var report = new byte[Math.Max(sizeHid, _parser.RawHidDataLength)];
                    Marshal.Copy(IntPtr.Add(buffer, (int)headerSize + 8 + i * sizeHid), report, 0, sizeHid);
                    // Reports are parsed one at a time in packet order, and touches are raised in
                    // the order the parser yields them.
                    foreach (var touch in _parser.Parse(ref report))
                    {
                        if (OnRawTouch != null) OnRawTouch(new TouchEventArgs { TouchReport = touch });
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
