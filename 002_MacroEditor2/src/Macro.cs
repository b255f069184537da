/*
 * One keys part of a keymap line: its steps, split by spaces, except that a part starting with
 * ! or ? is one step (a path). ToString gives the part back as written.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MacroEditor2 {
  internal class Macro {
    /// <summary>一つのステップ: コマンドとその値 ("+65" なら KeyDown と "65")</summary>
    public class Step {
      public MacroCommandType Command;
      public string Value;
      /// <summary>書かれたとおりのステップ</summary>
      public string Code;
    }

    private readonly string _code;

    public readonly List<Step> Steps = new List<Step>();

    public Macro(string code) {
      _code = code;
      if (code == "") return;
      if (code[0] == '!' || code[0] == '?') {
        Steps.Add(ToStep(code));
        return;
      }
      foreach (string s in code.Split(' ')) {
        if (s != "") Steps.Add(ToStep(s));
      }
    }

    private static Step ToStep(string code) {
      var step = new Step() { Code = code, Value = code.Substring(1), Command = MacroCommandType.Unknown };
      switch (code[0]) {
        case '+': step.Command = MacroCommandType.KeyDown; break;
        case '-': step.Command = MacroCommandType.KeyUP; break;
        case '*': step.Command = MacroCommandType.DirectInput; break;
        case 'w': step.Command = MacroCommandType.Wait; break;
        case 's': step.Command = MacroCommandType.MouseWheel; break;
        case 't': step.Command = MacroCommandType.TouchGuardOnOff; break;
        case '!': step.Command = MacroCommandType.FileOpen; break;
        case '?': step.Command = MacroCommandType.MacroChange; break;
      }
      return step;
    }

    public override string ToString() {
      return _code;
    }

    /// <summary>
    /// A key with modifiers as every editor writes it: presses Alt(18), Shift(16), Ctrl(17), the
    /// key, then the releases in reverse; a lone modifier key gives only its own code.
    /// </summary>
    public static string KeyEventArgsToMacroCodeString(KeyEventArgs e) {
      bool modifierKey = e.KeyCode == Keys.Menu || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey;
      return SpecialEventToMacroCodeString(modifierKey ? "" : "+" + (int)e.KeyCode + " -" + (int)e.KeyCode, e);
    }

    /// <summary>
    /// A special step (t, s120, s-120, M2, M3, M4) wrapped in the presses and releases of the
    /// modifiers set in e.
    /// </summary>
    public static string SpecialEventToMacroCodeString(string special, KeyEventArgs e) {
      string presses = "", releases = "";
      if (e.Alt) { presses += " +18"; releases = " -18" + releases; }
      if (e.Shift) { presses += " +16"; releases = " -16" + releases; }
      if (e.Control) { presses += " +17"; releases = " -17" + releases; }
      return (presses + " " + special + releases).Replace("  ", " ").Trim();
    }
  }
}
