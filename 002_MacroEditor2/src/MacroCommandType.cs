/*
 * Names the command kinds a macro step can hold; Unknown is fixed at 9999.
 */
using System.Windows.Forms;

namespace MacroEditor2 {
  /// <summary>
  /// マクロコマンドを列挙で定義
  /// </summary>
  enum MacroCommandType {
    KeyDown,
    KeyUP,
    DirectInput,
    Wait,
    FileOpen,
    MacroChange,
    MouseWheel,
    TouchGuardOnOff,

    Unknown = 9999
  }
}
