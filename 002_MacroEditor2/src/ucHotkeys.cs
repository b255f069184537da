/*
 * Provides a Windows Forms user control that captures a key combination or a menu choice and
 * stores it as a macro code string of space-separated tokens, where "+N" presses and "-N" releases
 * the key with integer code N, and certain leading characters mark other actions. Every write to
 * Macro or HoldMacro re-renders the text box through ShowMacro, which also sets Type as a side
 * effect, so Type and Caption follow the last write. Key presses in the text box build codes with
 * getMacroCode and count macro-changing key-downs, raising OnMacroChange only when the matching
 * key-ups bring that count back to zero. The context menu opened by buttonSearch builds codes from
 * menu item tags, file dialogs or the frmKeyEditor dialog and raises OnMacroChange immediately.
 * Only the keyboard path fills oldMacroCode in the event args.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MacroEditor2
{
    public partial class ucHotkeys : UserControl
    {
        /// <summary>
        /// Win32 call that writes the short form of a path into the buffer; getShortPath relies on
        /// it returning 0 on failure and the needed size when the buffer is too small.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetShortPathName(string longPath,
                                           StringBuilder shortPathBuffer,
                                           int bufferSize);

        /// <summary>
        /// Hides the inherited Control.Text rather than overriding it, so the title label is
        /// reached only through a ucHotkeys reference; through a Control or UserControl reference
        /// the base Text is used instead.
        /// </summary>
        public string Text
        {
            //ユーザーコントロールのTextプロパティ
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so HoldMacro's Split and ShowMacro work on a
        /// freshly created control.
        /// </summary>
        private string _macro="";
        /// <summary>
        /// Stores the code as given, with no validation, and re-renders the text box through
        /// ShowMacro, which also updates Type.
        /// </summary>
        public string Macro
        {
            //ユーザーコントロールのMacroプロパティ
            get { return _macro; }
            set {
                // Keeps the value from before a key gesture: textBoxHotkeys_KeyDown increments
                // _keyDownCount before assigning here, so only the first changing key-down (count
                // 1) or a menu assignment (count 0) saves the previous macro, and later key-downs
                // of the same gesture leave _oldMacroCode alone.
                if (_keyDownCount <= 1) _oldMacroCode = _macro;
                _macro = value;
                textBoxHotkeys.Text = ShowMacro(value); 
            }
        }

        /// <summary>
        /// Exposes the macro as press tokens only: a fully mirrored press/release sequence is cut
        /// to its first half and anything else is returned unchanged, while the setter does the
        /// reverse and appends the releases.
        /// </summary>
        public string HoldMacro
        {
            //ユーザーコントロールのHoldMacroプロパティ
            get
            {
                string[] wk = _macro.Split(' ');
                // An odd token count can never be mirrored, so the flag starts false and the loop
                // is skipped; the empty macro splits into one empty token and is returned as is.
                bool isSymmetry = wk.Length % 2 == 0;

                if (wk.Length % 2 == 0)
                {
                    // Walks inward from both ends: each pair needs "+N" at the front and "-N" at
                    // the mirrored back position with the same code. For "+17 +65 -65 -17" both
                    // pairs match; "+17 +65 -17 -65" fails at the first pair.
                    for (int cur = 0, last = wk.Length-1;cur< last; cur++ ,last--)
                    {
                        if (wk[cur][0] != '+' || wk[last][0] != '-' ||wk[cur].Substring(1) != wk[last].Substring(1))
                        {
                            isSymmetry = false;
                            break;
                        }
                    }
                }

                if (isSymmetry)
                {
                    string ret = "";
                    // The mirror check proved the first half holds only press tokens, so "+17 +65
                    // -65 -17" yields "+17 +65".
                    for(int i=0;i< wk.Length / 2;i++)
                    {
                        ret += wk[i] + " ";
                    }
                    return ret.Trim();
                }
                else
                {
                    return _macro;
                }
            }
            set
            {
                // Unlike the Macro setter, this saves the previous macro regardless of
                // _keyDownCount, and it raises no OnMacroChange.
                _oldMacroCode = _macro;
                string[] wk = value.Split(' ');
                bool isSymmetry = wk.Length % 2 == 0;

                if (wk.Length % 2 == 0)
                {
                    for (int cur = 0, last = wk.Length - 1; cur < last; cur++, last--)
                    {
                        if (wk[cur][0] != '+' || wk[last][0] != '-' || wk[cur].Substring(1) != wk[last].Substring(1))
                        {
                            isSymmetry = false;
                            break;
                        }
                    }
                }
                // A value that is already a complete mirrored sequence is stored exactly as given.
                if (isSymmetry)
                {
                    _macro = value;
                }
                else
                {
                    // Otherwise the value is kept and a release is appended for every press token,
                    // last press first, so "+17 +65" becomes "+17 +65 -65 -17"; tokens not
                    // starting with '+' stay in place but get no release.
                    _macro = value+" ";
                    for (int i= wk.Length-1; i>=0; i--)
                    {
                        // Replace swaps every '+' in the token, not only the leading one, turning
                        // "+65" into "-65".
                        if (wk[i].StartsWith("+")) _macro += wk[i].Replace("+","-") + " ";
                    }
                    // Trim removes the trailing space left after the last appended token, or after
                    // the value when nothing was appended.
                    _macro=_macro.Trim();
                }
                // Rendering goes through ShowMacro, so Caption and Type follow the stored code,
                // not the value passed in.
                textBoxHotkeys.Text = ShowMacro(_macro);
            }
        }

        /// <summary>
        /// Category of the current macro, written only inside ShowMacro: 1 for a complex key
        /// sequence, 2 for a '!' code or a path, 3 for a '?' code, and 0 for everything else that
        /// is non-empty.
        /// </summary>
        private int _type=0;
        public int Type
        {
            //ユーザーコントロールのTypeプロパティ
            get { return _type; }
        }
        /// <summary>
        /// Returns whatever the text box shows: normally ShowMacro's rendering, but after a
        /// key-down that left the macro unchanged it is the live key text written by
        /// textBoxHotkeys_KeyDown.
        /// </summary>
        public string Caption
        {
            //ユーザーコントロールのCaptionプロパティ
            get { return textBoxHotkeys.Text; }
        }


        #region MacroChangeイベント
        #region MacroChangeイベントで使われるEventArgs
        /// <summary>
        /// MacroChangeイベントのデータを格納するクラス
        /// </summary>
        public class MacroChangeEventArgs : EventArgs
        {
            /// <summary>
            /// マクロコード
            /// </summary>
            public string newMacroCode;
            /// <summary>
            /// Set only when the event is raised from a key-up; every menu-driven change leaves it
            /// null.
            /// </summary>
            public string oldMacroCode;
        }
        #endregion
        /// <summary>
        /// MacroChangeイベントのハンドラの型
        /// </summary>
        public delegate void MacroChangeEventHandler(object sender, MacroChangeEventArgs e);

        #region OnMacroChangeイベント
        /// <summary>
        /// MacroChangeイベント
        /// </summary>
        public event MacroChangeEventHandler OnMacroChange;

        #endregion
        #endregion

        public ucHotkeys()
        {
            // Must run before CreateKeyMenu, which fills KeysToolStripMenuItem created here.
            InitializeComponent();
            CreateKeyMenu();
        }

        #region プライベートメソッド

        /// <summary>
        /// マクロコード文字列(数値+[-]) → 表示用[Key] に編集する。
        /// </summary>
        /// <param name="macroCode"></param>
        /// <returns>表示用文字列</returns>
        private string ShowMacro(string macroCode)
        {
            // Null or empty renders as a blank caption; this returns before _type is reset, so
            // Type keeps its previous value.
            if(macroCode==null || macroCode == "")
            {
                return "";
            }

            //スペースで分割 [Key]list
            string res = "";
            string[] Keys = macroCode.Split(' ');
            if (Keys.Length == 0)
            {
                return "";
            }

            //特殊文字
            bool isSimpleMacro = true;
            // Reset before classification so each non-empty code sets Type for itself.
            _type = 0;
            // Prefix checks come before any token parsing; the rest of the string, spaces
            // included, follows the bracketed resource label.
            if (macroCode[0] == '!')
            {
                _type = 2;
                return "[" + MacroEditor2.Properties.Resources.ファイルを開く + "] " + macroCode.Substring(1);
            }
            if (macroCode[0] == '?')
            {
                _type = 3;
                return "[" + MacroEditor2.Properties.Resources.マクロ切り替え + "] " + macroCode.Substring(1);

            }
            // A code with no prefix that starts like a path (any character then ":\", a "\\"
            // share, ".\" or "..\") also counts as a file to open and is shown whole.
            if (Regex.IsMatch(macroCode, "^(.:\\\\|\\\\\\\\|\\.\\\\|\\.\\.\\\\).*"))
            {
                _type = 2;
                return "[" + MacroEditor2.Properties.Resources.ファイルを開く + "] " + macroCode;
            }

            //マクロコードの取得
            if (Keys.Length==1)
            {
                //直接入力
                switch (Keys[0][0])
                {
                    // A single token is classified by its first character; any other first
                    // character, such as a lone "-65", leaves res empty and the caption blank. '*'
                    // shows the rest after the 直接入力 label.
                    case '*':
                        res= MacroEditor2.Properties.Resources.直接入力 + "： " + Keys[0].Substring(1);
                        break;
                    // The digits after 'w' are shown as a duration, e.g. "w500" gives "Wait 500
                    // mSec".
                    case 'w':
                        //Wait
                        res = "Wait " + Keys[0].Substring(1) + " mSec";
                        break;
                    // The rest of the token is shown as given, so "s120" and "s-120" show "Mouse
                    // Wheel 120" and "Mouse Wheel -120".
                    case 's':
                        //Mouse Wheel
                        res = "Mouse Wheel " + Keys[0].Substring(1);
                        break;
                    case 't':
                        //TouchGuard ON/OFF
                        res = "TouchGuard ON/OFF";
                        break;
                    // Only the exact tokens m2, m3, m4 (either case) get a label; "m5" falls
                    // through with res still empty.
                    case 'm':
                    case 'M':
                        //Mouse replace
                        switch (Keys[0])
                        {
                            case "m2":
                            case "M2":
                                res= "Mouse Button Rihgt";
                                break;
                            case "m3":
                            case "M3":
                                res = "Mouse Button Center";
                                break;
                            case "m4":
                            case "M4":
                                res = "Mouse Scroll";
                                break;
                        }
                        break;
                    case '+':
                        //単一キー
                        string wk = Keys[0].Substring(1);
                        // A press token with a non-numeric code blanks the caption.
                        if (!int.TryParse(wk, out int keycode))
                        {
                            return "";
                        }
                        // Only the Alt modifier flag value maps to "Alt" here; every other code,
                        // Keys.Menu (18) included, uses the Keys enum name, e.g. "+65" gives "A".
                        if (keycode==(int)System.Windows.Forms.Keys.Alt)
                        {
                            res = "Alt";
                        }
                        else
                        {
                            // Keys is a flags enum, so a value mixing a key with modifier bits
                            // prints as a comma-separated list, and a value with no matching names
                            // prints as its number.
                            res = ((System.Windows.Forms.Keys)keycode).ToString();
                        }
                        break;
                }
            }
            else
            {
                //複数入力
                if (Keys.Length % 2 == 0)
                {
                    // Same mirror test as HoldMacro; an odd token count is complex at once.
                    for (int cur = 0, last = Keys.Length - 1; cur < last; cur++, last--)
                    {
                        if (Keys[cur][0] != '+' || Keys[last][0] != '-' || Keys[cur].Substring(1) != Keys[last].Substring(1))
                        {
                            isSimpleMacro = false;
                            break;
                        }
                    }
                }
                else
                {
                    isSimpleMacro = false;
                }


                if (isSimpleMacro)
                {
                    // Renders only the press half: the loop stops at the first token not starting
                    // with '+', which the mirror test places at the midpoint, so "+18 +65 -65 -18"
                    // becomes "Alt + A".
                    for (int i = 0; Keys[i][0] == '+'; i++)
                    {
                        if (res != "")
                        {
                            res += " + ";
                        }

                        string wk = Keys[i].Substring(1);
                        // Any non-numeric press code blanks the whole caption, even if earlier
                        // keys were already appended.
                        if (!int.TryParse(wk, out int keycode))
                        {
                            return "";
                        }
                        res += getKeyCode(wk);
                    }
                }
                else
                {
                    // Anything not mirrored, such as "+65 -65 +66 -66" (the first pair compares 65
                    // with 66), is summarised as the 複雑なマクロ label with Type 1.
                    _type = 1;
                    return "[" + MacroEditor2.Properties.Resources.複雑なマクロ + "]";
                }
            }

            return res;
        }

        /// <returns>[Key] 文字列</returns>
        private string getMacroCode(KeyEventArgs e)
        {
            // Builds a self-mirroring token string: modifiers are pressed in the order Alt, Shift,
            // Ctrl, then the main key, and released in reverse. Ctrl+Shift+A gives "+16 +17 +65
            // -65 -17 -16"; Alt is written as Keys.Menu (18), not the modifier flag.
            string retVal = "";

            if ((e.Modifiers & Keys.Alt) == Keys.Alt)
            {
                retVal += " +" + (int)Keys.Menu;
            }

            if ((e.Modifiers & Keys.Shift) == Keys.Shift)
            {
                retVal += " +" + (int)Keys.ShiftKey;
            }
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                retVal += " +" + (int)Keys.ControlKey;
            }

            // A modifier key pressed on its own already appears through e.Modifiers, so it is
            // skipped here to avoid a duplicate; Shift alone gives "+16 -16".
            if ((e.KeyCode != System.Windows.Forms.Keys.Menu)
                && (e.KeyCode != System.Windows.Forms.Keys.ShiftKey)
                && (e.KeyCode != System.Windows.Forms.Keys.ControlKey))
            {
                retVal += " +" + (int)e.KeyCode;
            }

            if ((e.KeyCode != System.Windows.Forms.Keys.Menu)
                && (e.KeyCode != System.Windows.Forms.Keys.ShiftKey)
                && (e.KeyCode != System.Windows.Forms.Keys.ControlKey))
            {
                retVal += " -" + (int)e.KeyCode;
            }

            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                retVal += " -" + (int)Keys.ControlKey;
            }

            if ((e.Modifiers & Keys.Shift) == Keys.Shift)
            {
                retVal += " -" + (int)Keys.ShiftKey;
            }

            if ((e.Modifiers & Keys.Alt) == Keys.Alt)
            {
                retVal += " -" + (int)Keys.Menu;
            }

            // Trim drops the space placed before the first token.
            return retVal.Trim();
        }

        /// <returns>keyコード文字列</returns>
        private string getKeyCode(string cmdValue)
        {
            // A non-numeric code yields an empty name.
            if (!int.TryParse(cmdValue, out int keycode))
            {
                return "";
            }

            string retVal = "";
            switch ((Keys)keycode)
            {
                // Both the modifier flag and the key code of Alt, Shift and Ctrl map to one short
                // name, so either form in a macro shows the same label.
                case Keys.Alt:
                case Keys.Menu:
                    retVal = "Alt";
                    break;
                case Keys.ShiftKey:
                case Keys.Shift:
                    retVal = "Shift";
                    break;
                case Keys.ControlKey:
                case Keys.Control:
                    retVal = "Ctrl";
                    break;
                default:
                    retVal =((Keys)keycode).ToString();
                    break;
            }

            return retVal;

        }

        #endregion

        #region イベント
        //[Key]入力
        private void textBoxHotkeys_KeyDown(object sender, KeyEventArgs e)
        {
            //テキストボックスに表示
            string modKey = "";
            // Modifier prefix for the live caption, in the same Alt, Shift, Ctrl order that
            // getMacroCode uses.
            if ((e.Modifiers & Keys.Alt) == Keys.Alt)
            {
                modKey += "Alt" + " + ";
            }
            if ((e.Modifiers & Keys.Shift) == Keys.Shift)
            {
                modKey += "Shift" + " + ";
            }
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                modKey += "Ctrl" + " + ";
            }

            // When the key itself is a modifier only its own name is shown and modKey is dropped.
            // ShowMacro replaces this text whenever the macro below changes: holding Ctrl and then
            // pressing Shift gives "+16 +17 -17 -16", shown as "Shift + Ctrl".
            if (e.KeyCode == System.Windows.Forms.Keys.Menu)
            {
                ((TextBox)sender).Text = "Alt";
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
            {
                ((TextBox)sender).Text = "Shft";
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
            {
                ((TextBox)sender).Text = "Ctrl";
            }
            else
            {
                ((TextBox)sender).Text = modKey + e.KeyCode.ToString();
            }
            // Stops the key from producing a character, so typing never edits the text box
            // contents directly.
            e.SuppressKeyPress = true;


            //[Key]からマクロ文字列作成
            string newMacroCode =getMacroCode(e);
            
            //マクロコードが変わっていたら更新
            if (newMacroCode != _macro)
            {
                // Counted before the Macro assignment because the Macro setter reads _keyDownCount
                // to decide whether to save _oldMacroCode; an unchanged code, as from auto-repeat,
                // is not counted.
                _keyDownCount++;
                Macro = newMacroCode;
                ((TextBox)sender).Tag = e;
            }
        }

        //「Key表示」メニュー
        private void menuKeyEdit_Click(object sender, EventArgs e)
        {
            // Opened modally; only an OK result applies the dialog's values.
            var frmKeyEditor = new frmKeyEditor();
            if (frmKeyEditor.ShowDialog(this) == DialogResult.OK)
            {                
                textBoxHotkeys.Text = frmKeyEditor.KeyText;

                // The Macro setter re-renders the text box through ShowMacro, so the text ends up
                // as that rendering of MacroCode, not KeyText.
                Macro = frmKeyEditor.MacroCode;

                //イベント送信
                if (OnMacroChange != null)
                {
                    // Raised at once with only the new code; the key-up counting plays no part
                    // here.
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
            // Disposed explicitly because a form shown with ShowDialog stays undisposed after it
            // closes.
            frmKeyEditor.Dispose();
        }

        //「マルチマクロ表示」メニュー
        private void menuMacroEdit_Click(object sender, EventArgs e)
        {
        }

        //「ファイルを開く」メニュー
        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            // Cleared so the dialog does not pre-fill the previous selection.
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The '!' prefix makes ShowMacro set Type 2; getShortPath falls back to the long
                // path when shortening fails.
                Macro = "!" + getShortPath(openFileDialog.FileName);

                //イベント送信
                if (OnMacroChange != null)
                {
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
        }

        //「...」ボタン
        private void buttonSearch_Click(object sender, EventArgs e)
        {

            // Shows the menu at the pointer's screen position rather than anchored to the button.
            contextMenuStrip1.Show(Cursor.Position);
        }

        //「キーマップ編集」メニュー
        private void menuChangeKeymap_Click(object sender, EventArgs e)
        {
            // Browsing starts in the application folder, and only the file name is stored after
            // '?', so the chosen file's directory is not kept in the macro.
            openFileDialogKeymap.InitialDirectory = Application.StartupPath;
            openFileDialogKeymap.FileName = "";
            if (openFileDialogKeymap.ShowDialog(this) == DialogResult.OK)
            {
                Macro = "?" + Path.GetFileName(openFileDialogKeymap.FileName);

                //イベント送信
                if (OnMacroChange != null)
                {
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
        }

        //短いファイル名
        private string getShortPath(string longPath)
        {
            // バッファサイズ(パス文字列長がわからないため適当な値を設定する)
            int bufferSize = 260;
            // パスを格納するバッファ確保
            System.Text.StringBuilder path_buf = new System.Text.StringBuilder(bufferSize);
            // GetShortPathName returns 0 on failure and the needed size when the 260-character
            // buffer is too small, so both cases keep the long path.
            int length = GetShortPathName(longPath, path_buf, bufferSize);
            // 失敗したとき、バッファが足りないときは元のパスのまま
            return length == 0 || length > bufferSize ? longPath : path_buf.ToString();
        }

        //テキストボックスからフォーカスが外れたときのイベント
        private void textBoxHotkeys_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Number of macro-changing key-downs not yet matched by key-ups; it decides both when
        /// _oldMacroCode is saved and when OnMacroChange is raised.
        /// </summary>
        private int _keyDownCount = 0;
        /// <summary>
        /// Macro in effect before the current key gesture, reported as oldMacroCode on key-up.
        /// </summary>
        private string _oldMacroCode = "";
        private void textBoxHotkeys_KeyUp(object sender, KeyEventArgs e)
        {
            // Held at zero as the floor, so key-ups of keys whose key-down did not change the
            // macro cannot drive the count negative.
            if (_keyDownCount > 0) _keyDownCount--;

            // Raised once the count is back to zero: Ctrl down (1), A down (2), A up (1), Ctrl up
            // (0) sends a single event with "+17 +65 -65 -17" and the macro from before Ctrl was
            // pressed. Any further key-up while at zero raises it again.
            if (_keyDownCount <=0 && OnMacroChange != null)
            {
                OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro,oldMacroCode = _oldMacroCode });
            }
        }
        #endregion

        /// <summary>
        /// キー定義メニュー
        /// 2020/07/21
        /// </summary>
        #region キー定義メニュー
        private void menuTab_Click(object sender, EventArgs e)
        {
            // KeyEventArgs built from a bare key carries no modifiers, so getMacroCode yields the
            // plain pair "+9 -9".
            var Key = new KeyEventArgs(Keys.Tab);

            //[Key]からマクロ文字列作成
            string newMacroCode = getMacroCode(Key);

            //イベント送信
            {
                // Applied and reported at once, without the key-up counting used for typed keys.
                Macro = newMacroCode;
                textBoxHotkeys.Tag = Key;
                if (OnMacroChange != null)
                {
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
        }

        private void menuPrintScreen_Click(object sender, EventArgs e)
        {
            // Same path as menuTab_Click; Keys.Snapshot (44) gives "+44 -44".
            var Key = new KeyEventArgs(Keys.Snapshot);

            //[Key]からマクロ文字列作成
            string newMacroCode = getMacroCode(Key);

            //イベント送信
            {
                Macro = newMacroCode;
                textBoxHotkeys.Tag = Key;
                if (OnMacroChange != null)
                {
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
        }

        //Keys Menu define
        private void CreateKeyMenu()
        {
            //Add Root menu
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("A-E"));
            // The roots are addressed below by position, 0 for "A-E" through 11 for "Mouse", so
            // adding, removing or reordering a root here shifts every index that follows.
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("F-J"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("K-O"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("P-U"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("V-Z"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("0-9"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("Other 1"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("Other 2"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("Fuction"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("Special"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("10Keys"));
            KeysToolStripMenuItem.DropDownItems.Add(addRootMenu("Mouse"));

            //Add AllphabetA-E menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[0]).DropDownItems.Add(addMenu("A", Keys.A));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[0]).DropDownItems.Add(addMenu("B", Keys.B));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[0]).DropDownItems.Add(addMenu("C", Keys.C));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[0]).DropDownItems.Add(addMenu("D", Keys.D));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[0]).DropDownItems.Add(addMenu("E", Keys.E));

            //Add AllphabetF-J menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[1]).DropDownItems.Add(addMenu("F", Keys.F));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[1]).DropDownItems.Add(addMenu("G", Keys.G));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[1]).DropDownItems.Add(addMenu("H", Keys.H));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[1]).DropDownItems.Add(addMenu("I", Keys.I));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[1]).DropDownItems.Add(addMenu("J", Keys.J));

            //Add AllphabetK-O menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[2]).DropDownItems.Add(addMenu("K", Keys.K));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[2]).DropDownItems.Add(addMenu("L", Keys.L));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[2]).DropDownItems.Add(addMenu("M", Keys.M));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[2]).DropDownItems.Add(addMenu("N", Keys.N));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[2]).DropDownItems.Add(addMenu("O", Keys.O));

            //Add AllphabetP-U menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("P", Keys.P));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("Q", Keys.Q));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("R", Keys.R));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("S", Keys.S));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("T", Keys.T));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[3]).DropDownItems.Add(addMenu("U", Keys.U));

            //Add AllphabetV-Z menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[4]).DropDownItems.Add(addMenu("V", Keys.V));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[4]).DropDownItems.Add(addMenu("W", Keys.W));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[4]).DropDownItems.Add(addMenu("X", Keys.X));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[4]).DropDownItems.Add(addMenu("Y", Keys.Y));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[4]).DropDownItems.Add(addMenu("Z", Keys.Z));

            //Add Number menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("0", Keys.D0));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("1", Keys.D1));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("2", Keys.D2));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("3", Keys.D3));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("4", Keys.D4));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("5", Keys.D5));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("6", Keys.D6));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("7", Keys.D7));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("8", Keys.D8));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[5]).DropDownItems.Add(addMenu("9", Keys.D9));

            //Add Other menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(",", Keys.Oemcomma));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(".", Keys.OemPeriod));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("/", Keys.OemQuestion));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(@"\", Keys.OemBackslash));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(";", Keys.Oemplus));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(":", Keys.OemSemicolon));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("[", Keys.OemOpenBrackets));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("]", Keys.OemCloseBrackets));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("@", Keys.Oemtilde));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("-", Keys.OemMinus));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu("^", Keys.OemQuotes));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[6]).DropDownItems.Add(addMenu(@"\", Keys.OemPipe));

            //Add Other menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("Enter", Keys.Enter));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("Delete", Keys.Delete));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("Insert", Keys.Insert));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("Home", Keys.Home));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("End", Keys.End));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("PageUp", Keys.PageUp));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("PageDown", Keys.PageDown));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("ESC", Keys.Escape));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("TAB", Keys.Tab));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[7]).DropDownItems.Add(addMenu("CapsLock", Keys.CapsLock));

            //Add Fuction menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F1", Keys.F1));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F2", Keys.F2));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F3", Keys.F3));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F4", Keys.F4));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F5", Keys.F5));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F6", Keys.F6));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F7", Keys.F7));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F8", Keys.F8));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F9", Keys.F9));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F10", Keys.F10));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F11", Keys.F11));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[8]).DropDownItems.Add(addMenu("F12", Keys.F12));

            //Add Special menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[9]).DropDownItems.Add(addMenu("PrintScreen", Keys.Snapshot));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[9]).DropDownItems.Add(addMenu("ScrollLock", Keys.Scroll));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[9]).DropDownItems.Add(addMenu("Pause", Keys.Pause));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[9]).DropDownItems.Add(addMenu("IME ON/OFF", Keys.ProcessKey));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[9]).DropDownItems.Add(addMenu("TouchGuard ON/OFF", "t"));

            //Add 10Keys menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("0", Keys.NumPad0));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("1", Keys.NumPad1));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("2", Keys.NumPad2));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("3", Keys.NumPad3));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("4", Keys.NumPad4));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("5", Keys.NumPad5));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("6", Keys.NumPad6));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("7", Keys.NumPad7));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("8", Keys.NumPad8));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("9", Keys.NumPad9));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("+", Keys.Add));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("-", Keys.Subtract));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("*", Keys.Multiply));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("/", Keys.Divide));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu(".", Keys.Decimal));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[10]).DropDownItems.Add(addMenu("Retern", Keys.Return));


            //Add Mouse menu
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Mouse-Left-Button", Keys.LButton));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Mouse-Rihgt-Button", Keys.RButton));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Mouse-Center-Button", Keys.MButton));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Wheel+120", "s120"));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Wheel-120", "s-120"));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Replace Mouse Button(L to R)", "M2"));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Replace Mouse Button(L to C)", "M3"));
            ((ToolStripMenuItem)KeysToolStripMenuItem.DropDownItems[11]).DropDownItems.Add(addMenu("Replacd Mouse Button(Scroll)", "M4"));
        }

        /// <summary>
        /// Roots get no Tag and no Click handler, so they only open their submenus.
        /// </summary>
        private ToolStripMenuItem addRootMenu(string caption)
        {
            ToolStripMenuItem wk = new ToolStripMenuItem(caption);
            wk.Padding = new Padding(0, 5, 0, 5);
            return wk;
        }
        /// <summary>
        /// The Tag's runtime type decides MenuItem_Click's branch: a Keys value is turned into key
        /// tokens, a string goes to the special-code conversion.
        /// </summary>
        private ToolStripMenuItem addMenu(string caption, Keys key)
        {
            ToolStripMenuItem wk = new ToolStripMenuItem(caption);
            // With Keys.None the caption string becomes the Tag, so the item takes
            // MenuItem_Click's string branch.
            if(key == Keys.None)
            {
                wk.Tag = caption;
            }
            else
            {
                wk.Tag = key;
            }
            wk.Click += new EventHandler(MenuItem_Click);
            wk.Padding = new Padding(0, 5, 5, 5);
            return wk;
        }
        /// <summary>
        /// Used for codes that are not a single key, such as "t", "s120" or "M2".
        /// </summary>
        private ToolStripMenuItem addMenu(string caption, string key)
        {
            ToolStripMenuItem wk = new ToolStripMenuItem(caption);
            wk.Tag = key;
            wk.Click += new EventHandler(MenuItem_Click);
            wk.Padding = new Padding(0, 5, 5, 5);
            return wk;
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            // GetType on a boxed Keys value returns the Keys enum type, which separates items made
            // by the Keys overload from string-tagged ones.
            if(((ToolStripMenuItem)sender).Tag.GetType()== typeof(System.Windows.Forms.Keys))
            {
                // Built like a key press without modifiers, so Keys.LButton (1) gives "+1 -1",
                // which ShowMacro shows as "LButton".
                var Key = new KeyEventArgs((System.Windows.Forms.Keys)((ToolStripMenuItem)sender).Tag);

                //[Key]からマクロ文字列作成
                string newMacroCode = getMacroCode(Key);

                //イベント送信
                {
                    Macro = newMacroCode;
                    textBoxHotkeys.Tag = Key;
                    if (OnMacroChange != null)
                    {
                        OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                    }
                }
            }
            else
            {
                // Shows the menu caption first; the Macro assignment below then replaces it with
                // ShowMacro's rendering of the converted code.
                textBoxHotkeys.Text = ((ToolStripMenuItem)sender).Text;

                //[Key]からマクロ文字列作成
                KeyEventArgs Key=new KeyEventArgs(System.Windows.Forms.Keys.A);
                var key = (string)((ToolStripMenuItem)sender).Tag;
                // Fully qualified because inside this class the bare name Macro resolves to the
                // property, not the type; the string code and the Keys.A args are passed in and
                // the result becomes the new macro.
                Macro = MacroEditor2.Macro.SpecialEventToMacroCodeString(key,Key);

                if (OnMacroChange != null)
                {
                    // Reported at once with only the new code, like the Keys branch above.
                    OnMacroChange(this, new MacroChangeEventArgs() { newMacroCode = _macro });
                }
            }
        }
        #endregion

    }

}
