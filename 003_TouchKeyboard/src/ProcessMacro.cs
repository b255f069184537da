/*
 * Keeps per-process macro choices as "process,macro" lines in an ASCII text file. Parse turns one
 * line into a ProcessMacro, dropping an .exe or .txt suffix and mapping <DEFAULT> to an empty
 * name. ProcessMacroList keys the results by process name and writes them back through ToString,
 * without the suffixes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace TouchKeyboard
{
    class ProcessMacro
    {
        public string ProcessName;
        public string Macro;
        public string LastMacro;

        public override string ToString()
        {
            return
                this.ProcessName + "," +
                this.Macro;
        }

        public static ProcessMacro Parse(string value)
        {
            var ss = value.Split(',');
            // A line without exactly one comma throws here; ReadFile catches this and skips the
            // line.
            if (ss.Length != 2) throw new ArgumentException();
            var pm = new ProcessMacro();
            {
                var processName = ss[0].Trim();
                // The pattern and LastIndexOf are case-sensitive: "notepad.exe" becomes "notepad",
                // while "NOTEPAD.EXE" is kept as it is.
                if (Regex.IsMatch(processName, "(.*)\\.exe"))
                    processName = processName.Substring(0, processName.LastIndexOf(".exe"));
                // <default> in any case becomes the empty name, which ToString writes back as an
                // empty first field.
                if (processName.ToUpper() == "<DEFAULT>") processName = "";
                pm.ProcessName = processName;
            }
            {
                var macro = ss[1].Trim();
                if (Regex.IsMatch(macro, "(.*)\\.txt"))
                    macro = macro.Substring(0, macro.LastIndexOf(".txt"));
                pm.Macro = macro;
                // LastMacro starts equal to Macro.
                pm.LastMacro = macro;
            }
            return pm;
        }
    }

    class ProcessMacroList : Dictionary<string, ProcessMacro>
    {
        public void WriteFile(string fileName)
        {
            var sw = new StreamWriter(fileName, false, Encoding.ASCII);
            foreach (var pm in this)
            {
                sw.WriteLine(pm.Value.ToString());
            }
            sw.Close();
            sw.Dispose();
        }

        public void ReadFile(string fileName)
        {
            // A duplicate process name makes Add throw, so the first line for a name wins;
            // malformed lines are skipped the same way.
            this.Clear();

            var sr = new StreamReader(fileName, Encoding.ASCII);
            while (sr.EndOfStream == false)
            {
                var line = sr.ReadLine();
                try
                {
                    var pm = ProcessMacro.Parse(line);
                    this.Add(pm.ProcessName, pm);
                }
                catch
                {
                    // do nothing.
                }
            }
            sr.Close();
            sr.Dispose();
        }

    }
}
