/*
 * A whole keymap: the header "columns,buttonSize" (size 0: the base size), then one button line
 * a line; blank lines are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MacroEditor2 {
  internal class KeymapFile {
    public int Columns = 2;
    public int KeySize = 0;
    public List<KeyMacro> KeyMacros = new List<KeyMacro>();

    public KeymapFile() {
    }

    public KeymapFile(string fileName) {
      ReadKeymapString(File.ReadAllText(fileName));
    }

    /// <summary>
    /// Text that is no keymap throws with the resource string マクロ定義ファイルが不正です and
    /// leaves this object as it was.
    /// </summary>
    public void ReadKeymapString(string text) {
      var lines = new List<string>();
      foreach (string line in text.Split('\n')) {
        if (line.Trim() != "") lines.Add(line.TrimEnd('\r'));
      }

      try {
        string[] header = lines[0].Split(',');
        if (header.Length != 2) throw new FormatException();
        int columns = int.Parse(header[0]);
        int keySize = int.Parse(header[1]);
        if (columns < 1 || keySize < 0) throw new FormatException();

        var keyMacros = new List<KeyMacro>();
        for (int i = 1; i < lines.Count; i++) keyMacros.Add(KeyMacro.Parse(lines[i]));

        Columns = columns;
        KeySize = keySize;
        KeyMacros = keyMacros;
      }
      catch (Exception) {
        throw new FormatException(Properties.Resources.マクロ定義ファイルが不正です);
      }
    }
  }
}
