/*
 * Holds the keyboard's settings as public fields, loaded from and saved to the "Setting" section
 * of setting.ini in the assembly's folder. The first read of Instance creates the single object
 * and fills it from the file. Each missing key falls back to the default given beside it. Field
 * changes stay in memory until WriteSetting writes every field back as text. A later ReadSetting
 * overwrites every field from the file, discarding unsaved changes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace TouchKeyboard
{
    /// <summary>
    /// Stored in the INI as its number, so BottomLeft is 0 and Floating is 4. Reordering the
    /// members changes what saved files mean.
    /// </summary>
    public enum FormPosition
    {
        BottomLeft,
        BottomRight,
        BottomLeftFull,
        BottomRightFull,
        Floating
    }

    /// <summary>
    /// The keyboard's settings, kept in one INI file beside the exe; MacroEditor2, which ships
    /// in the same folder, reads the button size from it.
    /// </summary>
    public class Setting
    {
        private const string Section = "Setting";
        /// <summary>
        /// Created and filled from the file on the first Instance get. After that, the same object
        /// is shared by every caller.
        /// </summary>
        private static Setting _instance;

        public static Setting Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Setting();
                    _instance.ReadSetting();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Resolved next to the assembly file, not the working directory, so changing the current
        /// folder does not move the file.
        /// </summary>
        private PrivateProfile _profile = new PrivateProfile(Path.Combine(Path.GetDirectoryName(typeof(Setting).Assembly.Location), "setting.ini"));

        public bool Init;
        public bool IsTouchGuard;
        public bool ShowInTaskbar;
        public FormPosition FormPosition;
        public bool NoTouchDriverMode;
        public string TargetName;
        public string TargetClass;
        public int TouchXMax;
        public int TouchYMax;
        public Color ForeColor;
        public Color BackColor;
        public bool AutoHide;
        public int ButtonSize;
        /// <summary>0: the form's font size.</summary>
        public int FontSize;
        public double Opacity;
        public double OnCursorOpacity;
        public int CursorAreaSize;
        public int CursorWatchInterval;

        public void ReadSetting()
        {
            // Every field is reassigned, so calling this again resets anything changed in memory
            // but not saved.
            Init = _profile.ReadBool(Section, "Init", false);
            IsTouchGuard = _profile.ReadBool(Section, "IsTouchGuard", false);
            ShowInTaskbar = _profile.ReadBool(Section, "ShowInTaskbar", false);
            // The stored number is cast without a range check, so a value outside 0 to 4 becomes
            // an unnamed FormPosition.
            FormPosition = (FormPosition)_profile.ReadInt(Section, "FormPosition", (int)FormPosition.BottomLeft);
            NoTouchDriverMode = _profile.ReadBool(Section, "NoTouchDriverMode", false);
            TargetName = _profile.ReadString(Section, "TargetName", "");
            TargetClass = _profile.ReadString(Section, "TargetClass", "");
            TouchXMax = _profile.ReadInt(Section, "TouchXMax", 4095);
            TouchYMax = _profile.ReadInt(Section, "TouchYMax", 4095);
            // Colors are kept as signed ARGB integers. Opaque red, 0xFFFF0000, is stored as
            // -65536, and the default follows the system control text color.
            ForeColor = Color.FromArgb(_profile.ReadInt(Section, "ForeColor", SystemColors.ControlText.ToArgb()));
            BackColor = Color.FromArgb(_profile.ReadInt(Section, "BackColor", SystemColors.Control.ToArgb()));
            AutoHide = _profile.ReadBool(Section, "AutoHide", true);
            ButtonSize = _profile.ReadInt(Section, "ButtonSize", 48);
            FontSize = _profile.ReadInt(Section, "FontSize", 0);
            // Opacities are doubles, which the profile reader in this class parses itself rather
            // than through ReadInt.
            Opacity = ReadDouble("Opacity", 0.7);
            OnCursorOpacity = ReadDouble("OnCursorOpacity", 0.7);
            CursorAreaSize = _profile.ReadInt(Section, "CursorAreaSize", 100);
            CursorWatchInterval = _profile.ReadInt(Section, "CursorWatchInterval", 100);
        }

        public void WriteSetting()
        {
            // Booleans are written with bool.ToString, giving "True" or "False".
            _profile.WriteString(Section, "Init", Init.ToString());
            _profile.WriteString(Section, "IsTouchGuard", IsTouchGuard.ToString());
            _profile.WriteString(Section, "ShowInTaskbar", ShowInTaskbar.ToString());
            _profile.WriteString(Section, "FormPosition", ((int)FormPosition).ToString());
            _profile.WriteString(Section, "NoTouchDriverMode", NoTouchDriverMode.ToString());
            _profile.WriteString(Section, "TargetName", TargetName);
            _profile.WriteString(Section, "TargetClass", TargetClass);
            _profile.WriteString(Section, "TouchXMax", TouchXMax.ToString());
            _profile.WriteString(Section, "TouchYMax", TouchYMax.ToString());
            _profile.WriteString(Section, "ForeColor", ForeColor.ToArgb().ToString());
            _profile.WriteString(Section, "BackColor", BackColor.ToArgb().ToString());
            _profile.WriteString(Section, "AutoHide", AutoHide.ToString());
            _profile.WriteString(Section, "ButtonSize", ButtonSize.ToString());
            _profile.WriteString(Section, "FontSize", FontSize.ToString());
            // Written with the invariant culture so that 0.7 is saved as "0.7" under any locale,
            // matching the invariant parse in ReadDouble.
            _profile.WriteString(Section, "Opacity", Opacity.ToString(CultureInfo.InvariantCulture));
            _profile.WriteString(Section, "OnCursorOpacity", OnCursorOpacity.ToString(CultureInfo.InvariantCulture));
            _profile.WriteString(Section, "CursorAreaSize", CursorAreaSize.ToString());
            _profile.WriteString(Section, "CursorWatchInterval", CursorWatchInterval.ToString());
        }

        /// <summary>
        /// Returns the default both when the key is missing and when its text is not a number in
        /// invariant format. For example, "0,7" falls back to the default.
        /// </summary>
        private double ReadDouble(string key, double defaultValue)
        {
            double value;
            if (double.TryParse(_profile.ReadString(Section, key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            return defaultValue;
        }
    }
}
