/*
 * Wraps the Windows INI-file functions for the one file path given at construction. Strings are
 * written and read by section and key. Integers come straight from GetPrivateProfileInt, and
 * booleans are read as strings and then parsed. Each call hands the path to the API, so nothing is
 * cached between calls.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    class PrivateProfile
    {
        private string _file;


        /// <summary>
        /// With no CharSet given, these strings are marshalled as ANSI.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        private static extern uint
            GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        private static extern uint
          GetPrivateProfileStringByByteArray(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, uint nSize, string lpFileName);

        [DllImport("KERNEL32.DLL")]
        private static extern uint
            GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        [DllImport("KERNEL32.DLL")]
        private static extern uint
            WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public PrivateProfile(string file)
        {
            this._file = file;
        }
        public void WriteString(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this._file);
        }
        public string ReadString(string Section, string Key, string defaultValue)
        {
            // A value longer than the 1024-character buffer comes back cut to fit.
            StringBuilder stringBuilder = new StringBuilder(1024);
            GetPrivateProfileString(Section, Key, defaultValue, stringBuilder, (uint)stringBuilder.Capacity, this._file);
            return stringBuilder.ToString();
        }
        public int ReadInt(string Section, string key, int defaultValue)
        {
            return (int)GetPrivateProfileInt(Section, key, defaultValue, this._file);
        }
        public bool ReadBool(string section, string key, bool defaultValue)
        {
            // The default is passed as "True" or "False", so a missing key parses back to it.
            // bool.TryParse ignores case, and any other text such as "1" or "yes" yields
            // defaultValue.
            var str = this.ReadString(section, key, defaultValue.ToString());
            bool boolValue = defaultValue;
            if (bool.TryParse(str, out boolValue))
            {
                return boolValue;
            }
            else return defaultValue;
        }

    }
}
