/*
 * One button line of a keymap: caption,background,type,keys,width,height. The background is
 * empty, a "#RRGGBB" colour or an image file, with a leading "!" when the border is hidden; the
 * keys are the parts split by "/".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using TouchKeyboard;

namespace MacroEditor2 {
  internal class KeyMacro {
    public string Caption = "NewButton";
    public string ImageFile = "";
    public Color BackColor = Color.Transparent;
    public bool HideLine;
    public MacroType KeyType = MacroType.Normal;
    public List<Macro> Macros = new List<Macro>();
    public int Width = 1;
    public int Height = 1;

    /// <summary>キー欄: パートを "/" でつないだもの</summary>
    public string GetMacrosStrings() {
      return string.Join("/", Macros);
    }

    public override string ToString() {
      string back = ImageFile;
      if (back == "" && BackColor != Color.Transparent) back = ColorTranslator.ToHtml(Color.FromArgb(BackColor.ToArgb()));
      if (HideLine) back = "!" + back;
      return string.Format("{0},{1},{2},{3},{4},{5}", Caption, back, (int)KeyType, GetMacrosStrings(), Width, Height);
    }

    /// <summary>
    /// Reads one button line; a line without its six fields, or with a type or size that is not
    /// a number, throws a FormatException.
    /// </summary>
    public static KeyMacro Parse(string line) {
      string[] fields = line.Split(',');
      if (fields.Length != 6) throw new FormatException(line);

      var macro = new KeyMacro() { Caption = fields[0] };
      string back = fields[1];
      if (back.StartsWith("!")) {
        macro.HideLine = true;
        back = back.Substring(1);
      }
      if (Regex.IsMatch(back, "^#[0-9A-Fa-f]{6}$")) macro.BackColor = ColorTranslator.FromHtml(back);
      else macro.ImageFile = back;
      macro.KeyType = (MacroType)int.Parse(fields[2]);
      foreach (string part in fields[3].Split('/')) macro.Macros.Add(new Macro(part));
      macro.Width = int.Parse(fields[4]);
      macro.Height = int.Parse(fields[5]);
      return macro;
    }
  }
}
