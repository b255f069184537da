/*
 * Shows a keymap's macro buttons as a grid of LabelButton controls and lets the caller select,
 * insert, replace and remove them. Every edit follows the same loop: ToKeymapStrings writes the
 * button list out as keymap text, KeymapFile parses it back, and ReadKeymap lays it out again, so
 * each edit replaces every button object. The selected button is carried across that rebuild by
 * its list index, not by reference. Layout fills grid cells left to right and top to bottom,
 * skipping cells already covered by taller or wider buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MacroEditor2 {
  using TouchKeyboard;
  using Keys = System.Windows.Forms.Keys;

  /// <summary>
  /// ユーザーコントロール:ウィンドウの下部、ボタンプレビュー部分担当
  /// </summary>
  internal class ucMacroPreview : UserControl {
    /// <summary>
    /// ボタン列変更通知デリゲート
    /// </summary>
    /// <param name="newColumns">変更後のカウント数</param>
    public delegate void OnChangeColumnCountHandler(int newColumns);
    /// <summary>
    /// Raised only from the Columns setter when the value changes; Clear and the Load handler set
    /// the field directly and raise nothing.
    /// </summary>
    public event OnChangeColumnCountHandler OnChangeColumnCount;

    /// <summary>
    /// アクティブボタン変更通知デリゲート
    /// </summary>
    /// <param name="newMacro">変更後のマクロ</param>
    public delegate void OnChangeActiveButtonHandler(KeyMacro newMacro);
    /// <summary>
    /// Raised with the selected macro after a click or a rebuild that has a selection, and with
    /// null after Clear or a rebuild without one.
    /// </summary>
    public event OnChangeActiveButtonHandler OnChangeActiveButton;

    private System.ComponentModel.IContainer components = null;

    //列数
    private int _columns = 1;
    /// <summary>列数プロパティ</summary>
    public int Columns {
      get { return _columns; }
      set {
        int oldcol = _columns;
        _columns = value;

        // The comparison stops recursion: ReadKeymap ends by assigning Columns, and on that second
        // pass the value already matches, so no further rebuild runs.
        if (oldcol != value) {
          if (this.OnChangeColumnCount != null) this.OnChangeColumnCount(value);

          this.UpdateMacro();
        }
      }
    }


    //ボタンのリスト
    private List<LabelButton> _buttons = new List<LabelButton>();

    //ボタンのサイズ
    private int _buttonSize = 48;
    /// <summary>ボタンのサイズ</summary>
    public int ButtonSize {
      get { return _buttonSize; }
      set {
        _buttonSize = value;
        // Unlike Columns, any assignment rebuilds, even one with an unchanged size.
        this.UpdateMacro();
      }
    }

    //デフォルトのボタンサイズ
    public int ButtonSizeBase = 48;

    //アクティブなボタン
    private LabelButton activeButton;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ucMacroPreview() {
      InitializeComponent();
    }
    
    /// <summary>
    /// マクロ消去
    /// </summary>
    public void Clear() {
      //新しいボタンを格納
      if (_buttons != null) foreach (LabelButton bt in _buttons) { if (bt.Image != null) bt.Image.Dispose(); bt.Dispose(); }
      _buttons = new List<LabelButton>();
      activeButton = null;

      //キーマップがない場合の初期値
      _columns = 2;
      _buttonSize = 48;

      if (this.OnChangeActiveButton != null) this.OnChangeActiveButton(null);
    }

    /// <summary>
    /// キーマップ読み込み
    /// </summary>
    /// <param name="keymap">読み込むキーマップ</param>
    public void ReadKeymap(KeymapFile keymap) {

      //キーマップがない場合の数値設定
      if (keymap.KeySize == 0)
        _buttonSize = ButtonSizeBase;
      else
        _buttonSize = keymap.KeySize;

      // A KeySize of 0 has already fallen back to ButtonSizeBase; any exception from here on is
      // swallowed, and buttons placed before it stay in the list and on the control.
      try {
        //新しいボタンを格納
        if (_buttons != null) foreach (LabelButton bt in _buttons) { if (bt.Image != null) bt.Image.Dispose(); bt.Dispose(); }
        _buttons = new List<LabelButton>();
        LabelButton bt2;

        int cs = keymap.Columns;
        {
          //ユーザーボタンを削除
          List<Control> removelist = new List<Control>();
          foreach (Control ctrl in this.Controls) {
            // The exact type comparison makes only plain LabelButton controls candidates, and the
            // two named ones are kept.
            if (ctrl.GetType() == typeof(LabelButton)) {
              if (ctrl.Name != "labelButtonClose" && ctrl.Name != "labelCaptionBar") removelist.Add(ctrl);
            }
          }
          // Controls are detached first, then disposed together with any background image.
          foreach (Control ctrl in removelist) this.Controls.Remove(ctrl);
          foreach (Control ctrl in removelist) {
            if (ctrl.BackgroundImage != null) ctrl.BackgroundImage.Dispose();
            ctrl.Dispose();
          }
        }

        // Each cell is the button size plus 2 pixels, and a button is 2 pixels smaller than its
        // span, which leaves a gap; the grid starts 5 pixels from the edge.
        int btSize = this._buttonSize + 2;
        int xx = 0;
        int yy = 0;
        int retBottom = 0;

        // Occupancy grid of cs columns by as many rows as the buttons are tall in all, which no
        // layout can pass; a cell becomes true once a button covers it.
        int rows = 1;
        foreach (KeyMacro macro in keymap.KeyMacros) rows += macro.Height;
        bool[,] nowBlock = new bool[cs, rows];
        foreach (KeyMacro macro in keymap.KeyMacros) {
          bt2 = new LabelButton();
          bt2.Tag = macro;

          bt2.Width = 0;
          bt2.Height = 0;

          setBTStyle(ref bt2);

          // Moves to the next free cell, wrapping at cs. With 2 columns: A (1 wide, 2 tall) takes
          // (0,0) and (0,1), B lands at (1,0), and C skips (0,0), (1,0) and (0,1) to land at
          // (1,1).
          while (nowBlock[xx, yy]) {
            xx++;
            if (xx >= cs) {
              xx = 0;
              yy++;
            }
          }
          // Marking is clipped to the grid, but the pixel size below still uses the full width.
          for (int ih = 0; ih < macro.Height; ih++) {
            if (yy + ih >= rows) break;
            for (int iw = 0; iw < macro.Width; iw++) {
              if (xx + iw >= cs) break;
              nowBlock[xx + iw, yy + ih] = true;
            }
          }

          // With size 48, btSize is 50, so C above gets Left and Top 55, and A is 48 wide and 98
          // tall.
          bt2.Width = btSize * macro.Width - 2;
          bt2.Height = btSize * macro.Height - 2;
          bt2.Left = (xx * btSize) + 5;
          bt2.Top = (yy * btSize) + 5;

          if (retBottom < bt2.Bottom) retBottom = bt2.Bottom;

          bt2.Click += new EventHandler(bt_Click);

          this.Controls.Add(bt2);

          //ボタンを追加
          _buttons.Add(bt2);
        }

        // This goes through the setter, so a changed count raises the event and starts one more
        // rebuild.
        this.Columns = cs;
      }
      catch {
        //エラーが発生した場合はとりあえず無視
      }
    }

    //キーマップ読み込み用:ボタンの表示スタイル設定
    private void setBTStyle(ref LabelButton bt) {
      KeyMacro m = (KeyMacro)bt.Tag;

      bt.AutoSize = false;
      bt.TextAlign = ContentAlignment.MiddleCenter;
      bt.BorderStyle = BorderStyle.FixedSingle;
      bt.Macro = m.GetMacrosStrings();
      bt.Text = m.Caption;

      //ボーダーを表示しないか
      if (m.HideLine) bt.BorderStyle = BorderStyle.None;
      else bt.BorderStyle = BorderStyle.FixedSingle;

      //色を設定
      bt.BackColor = m.BackColor;

      //画像
      if (m.ImageFile != "") {
        // The path is tried as given, then under an image folder relative to the working
        // directory; if neither exists, the button gets no image.
        if (System.IO.File.Exists(m.ImageFile) == true) {
          bt.Image = Image.FromFile(m.ImageFile);
        } else {
          if (System.IO.File.Exists(".\\image\\" + m.ImageFile)) {
            bt.Image = Image.FromFile(@".\image\" + m.ImageFile);
          }
        }
      }

      //ボタンの種類
      bt.MacroType = m.KeyType;
    }

    //キーマップ読み込み用:ボタンクリック時動作定義
    private void bt_Click(object sender, EventArgs e) {
      // Only one button holds OnFocus at a time, and Refresh repaints the highlight before
      // listeners are told.
      if (activeButton != null) activeButton.OnFocus = false;
      activeButton = (LabelButton)sender;
      activeButton.OnFocus = true;
      this.Refresh();

      if (this.OnChangeActiveButton != null) this.OnChangeActiveButton((KeyMacro)activeButton.Tag);
    }


    /// <summary>
    /// キーマップの内容取得
    /// </summary>
    /// <returns>テキストエディタで保存する文字列</returns>
    public string ToKeymapStrings() {
      // The header holds the columns and button size, for example "2,48", and one line per button
      // follows in list order; UpdateMacro parses this text back.
      string retstr = string.Format("{0},{1}\r\n", this._columns, this._buttonSize);

      foreach (LabelButton bt in _buttons) retstr += ((KeyMacro)bt.Tag).ToString() + "\r\n";

      return retstr;
    }



    /// <summary>
    /// キーマップ内容取得
    /// </summary>
    /// <returns>ボタン配置状態のわかるフォーマットされたテキスト</returns>
    public string ToKeymapFormattedString() {
      // Produces the same text as ToKeymapStrings, but replays the layout walk and adds an empty
      // line each time the cursor wraps to a new row.
      string retstr = string.Format("{0},{1}\r\n", this._columns, this._buttonSize);

      int rows = 1;
      foreach (LabelButton bt in _buttons) rows += ((KeyMacro)bt.Tag).Height;
      bool[,] nowBlock = new bool[this._columns, rows];
      int xx = 0;
      int yy = 0;

      foreach (LabelButton bt in _buttons) {
        while(nowBlock[xx, yy]) {
          xx++;
          if (xx >= this._columns) {
            xx = 0;
            yy++;
            retstr += "\r\n";
          }
        }

        KeyMacro macro = (KeyMacro)bt.Tag;
        for (var ih = 0; ih < macro.Height; ih++) {
          if (yy + ih >= rows) break;
          for (var iw = 0; iw < macro.Width; iw++) {
            if (xx + iw >= this._columns) break;
            nowBlock[xx + iw, yy + ih] = true;
          }
        }


        retstr += ((KeyMacro)bt.Tag).ToString() + "\r\n";
      }

      return retstr;
    }

    /// <summary>
    /// ボタンプレビューの再描画
    /// </summary>
    /// <param name="setactiveButton">アクティブボタン</param>
    public void UpdateMacro(LabelButton setactiveButton = null) {
      int actInx = 0;
      // The index is taken before the rebuild because ReadKeymap disposes every button; the new
      // button at the same position becomes active.
      if (setactiveButton != null) actInx = _buttons.IndexOf(setactiveButton);

      //ボタンを作成して再びTextファイルにして、描画
      KeymapFile keymapFile = new KeymapFile();
      keymapFile.ReadKeymapString(this.ToKeymapStrings());
      this.ReadKeymap(keymapFile);


      if (setactiveButton != null) {
        activeButton = _buttons[actInx];
        activeButton.OnFocus = true;
        Refresh();

        if (this.OnChangeActiveButton != null) this.OnChangeActiveButton((KeyMacro)activeButton.Tag);
      }
      else {
        activeButton = null;
        if (this.OnChangeActiveButton != null) this.OnChangeActiveButton(null);
      }
    }

    /// <summary>
    /// アクティブボタンの内容を変更
    /// </summary>
    /// <param name="macroLine">変更先の文字列</param>
    /// <param name="refresh">すぐに反映させるか</param>
    public void SetNewMacro(string macroLine, bool refresh = true) {
      // Needs a selected button. Its tag and style change at once, but with refresh false its size
      // and position wait for the next rebuild.
      activeButton.Tag = KeyMacro.Parse(macroLine);
      setBTStyle(ref activeButton);

      if (refresh) UpdateMacro(activeButton);
    }

    /// <summary>
    /// ボタンの挿入
    /// </summary>
    public void InsertButton() {
      // The button only enters the list here; the rebuild creates its displayed control.
      LabelButton btn1 = new LabelButton();

      btn1.Tag = new KeyMacro();

      //現在位置選択中ボタンと同じサイズに
      if (activeButton != null)
        ((KeyMacro)(btn1.Tag)).Height =((KeyMacro)(activeButton.Tag)).Height;

      setBTStyle(ref btn1);

      //選択中のボタンの後に挿入
      if (activeButton != null)
        _buttons.Insert(_buttons.IndexOf(activeButton) + 1, btn1);
      else
        _buttons.Add(btn1);

      UpdateMacro(btn1);
    }

    /// <summary>
    /// 現在選択中のボタンを削除
    /// </summary>
    public void RemoveActiveButton() {
      if (activeButton != null) {
        _buttons.Remove(activeButton);

        // With no selection, UpdateMacro reports null to listeners.
        activeButton = null;

        UpdateMacro();
      }
    }


    private void ucMacroPreview_Load(object sender, EventArgs e) {
      //キーマップがない場合の初期値
      _buttons = new List<LabelButton>();
      _columns = 2;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.AutoScrollMargin = new System.Drawing.Size(5, 5);
      this.Name = "ucMacroPreview";
      this.Size = new System.Drawing.Size(365, 290);
      this.Load += new System.EventHandler(this.ucMacroPreview_Load);
      this.ResumeLayout(false);
    }
  }
}
