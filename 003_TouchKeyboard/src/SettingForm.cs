/*
 * Shows and edits the shared Setting.Instance values. On load it fills a sorted list of touch
 * device profiles, then ReadSetting copies the stored settings into the controls; the OK button
 * runs SaveSetting to copy the controls back, write them and close with DialogResult.OK. The
 * stored FormPosition appears on screen as a position radio button plus the full-width check box,
 * so the two methods must keep their mappings in step.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace TouchKeyboard
{
    public partial class SettingForm : Form
    {
        public SettingForm()
        {
            InitializeComponent();

            radioBottomLeft.Tag = "BottomLeft";
            radioBottomRight.Tag = "BottomRight";
            radioFloat.Tag = "Float";
        }


        /// <summary>
        /// 設定ファイルから設定を読み込む
        /// </summary>
        private void ReadSetting()
        {
            // Reloads the stored values into the shared instance first, so the controls show what
            // was stored rather than values changed earlier in this session.
            Setting.Instance.ReadSetting();

            // Each stored position becomes a radio button plus the full-width flag; for example
            // BottomRightFull checks radioBottomRight and checkBoxFull. A value not listed here
            // leaves the controls as they were, initially radioBottomLeft checked.
            switch (Setting.Instance.FormPosition)
            {
                case FormPosition.BottomLeft:
                    radioBottomLeft.Checked = true;
                    checkBoxFull.Checked = false;
                    break;
                case FormPosition.BottomRight:
                    radioBottomRight.Checked = true;
                    checkBoxFull.Checked = false;
                    break;

                case FormPosition.BottomLeftFull:
                    radioBottomLeft.Checked = true;
                    checkBoxFull.Checked = true;
                    break;
                case FormPosition.BottomRightFull:
                    radioBottomRight.Checked = true;
                    checkBoxFull.Checked = true;
                    break;
                case FormPosition.Floating:
                    radioFloat.Checked = true;
                    checkBoxFull.Checked = false;
                    break;
            }

            checkBoxTouchGuard.Checked = Setting.Instance.IsTouchGuard;

            // その他は最後に処理する（タッチパネルの有効判定する関係で）
            if (Setting.Instance.NoTouchDriverMode)
            {
                radioETC.Checked = true;
            }
            else
            {
                // Checking this button runs radioButtonSelectProfile_CheckedChanged, which selects
                // item 0 if nothing is selected yet; the FindString result below then replaces
                // that selection.
                radioButtonSelectProfile.Checked = true;
                // FindString returns the first item whose text starts with TargetName, ignoring
                // case, or -1 when none does. On -1 the code falls back to item 0, the
                // alphabetically first profile because the list is sorted.
                comboBoxProfiles.SelectedIndex = comboBoxProfiles.FindString(Setting.Instance.TargetName);
                if (comboBoxProfiles.SelectedIndex == -1)
                {
                    comboBoxProfiles.SelectedIndex = 0;
                }
            }
            ucColorChoiceForeColor.Color = Setting.Instance.ForeColor;
            ucColorChoice1.Color = Setting.Instance.BackColor;
            checkBoxAutoHide.Checked = Setting.Instance.AutoHide;
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside its range, so
            // the stored button and font sizes must lie within the designer range of 4 to 300.
            updownButtonSize.Value = Setting.Instance.ButtonSize;
            // A FontSize of 0 is replaced by the form's own font size truncated to a whole number,
            // e.g. 9.75 becomes 9.
            if (Setting.Instance.FontSize == 0)
            {
                updownFontSize.Value = (int)this.Font.Size;
            }
            else
            {
                updownFontSize.Value = Setting.Instance.FontSize;
            }
            // Both opacity boxes accept 0.1 to 1.0 in steps of 0.1, so a stored opacity outside
            // that range makes these assignments throw.
            numericUpDownOnCursorOpacity.Value = (decimal)Setting.Instance.OnCursorOpacity;
            numericUpDownOpacity.Value = (decimal)Setting.Instance.Opacity;
            // Repeats the rule of checkBoxAutoHide_CheckedChanged, because assigning Checked its
            // current value raises no change event and the handler would not run.
            labelOCO.Visible = !checkBoxAutoHide.Checked;
            numericUpDownOnCursorOpacity.Visible = !checkBoxAutoHide.Checked;


        }

        /// <summary>
        /// 設定ファイル保存
        /// </summary>
        private void SaveSetting()
        {
            Setting.Instance.ForeColor = ucColorChoiceForeColor.Color;
            Setting.Instance.BackColor = ucColorChoice1.Color;
            // The position radio buttons share one group box, so at most one is checked. The
            // full-width flag counts only for the two bottom positions. If none is checked,
            // FormPosition keeps its previous value.
            if (radioBottomLeft.Checked && checkBoxFull.Checked)
            {
                Setting.Instance.FormPosition = FormPosition.BottomLeftFull;
            }
            else if (radioBottomLeft.Checked && !checkBoxFull.Checked)
            {
                Setting.Instance.FormPosition = FormPosition.BottomLeft;
            }
            else if (radioBottomRight.Checked && checkBoxFull.Checked)
            {
                Setting.Instance.FormPosition = FormPosition.BottomRightFull;
            }
            else if (radioBottomRight.Checked && !checkBoxFull.Checked)
            {
                Setting.Instance.FormPosition = FormPosition.BottomRight;
            }
            else if (radioFloat.Checked)
            {
                Setting.Instance.FormPosition = FormPosition.Floating;
            }

            // Cleared first so that choosing a profile always turns NoTouchDriverMode off.
            Setting.Instance.NoTouchDriverMode = false;
            if (radioETC.Checked)
            {
                // ETCの場合はTargetXとかは変更しない
                Setting.Instance.NoTouchDriverMode = true;
            }
            else
            {
                // An item is selected whenever this branch runs: ReadSetting or
                // radioButtonSelectProfile_CheckedChanged selects one, and a drop-down list cannot
                // be cleared by the user.
                RawProfile prof = (RawProfile)comboBoxProfiles.SelectedItem;
                Setting.Instance.TouchXMax = prof.X;
                Setting.Instance.TouchYMax = prof.Y;
                Setting.Instance.TargetName = prof.Name;
                Setting.Instance.TargetClass = prof.ClassName;
            }
            Setting.Instance.IsTouchGuard = checkBoxTouchGuard.Checked;
            Setting.Instance.AutoHide = checkBoxAutoHide.Checked;
            Setting.Instance.ButtonSize = (int)updownButtonSize.Value;
            Setting.Instance.FontSize = (int)updownFontSize.Value;
            Setting.Instance.Opacity = (double)numericUpDownOpacity.Value;
            Setting.Instance.OnCursorOpacity = (double)numericUpDownOnCursorOpacity.Value;

            // Set before WriteSetting so the flag is part of what is written.
            Setting.Instance.Init = true;

            Setting.Instance.WriteSetting();
        }


        private void buttonOK_Click(object sender, EventArgs e)
        {
            SaveSetting();
            // SaveSetting runs first, so a caller that sees OK can read the new values from
            // Setting.Instance.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SettingForm_Load(object sender, EventArgs e)
        {
            // Sorted is set before the items are added, so the list shows them in order of their
            // display text whatever the order below.
            comboBoxProfiles.Sorted = true;
            comboBoxProfiles.Items.Add(new RawProfile("ASUS VivoTab TF810", "Latitude10RawInputParser", 3071, 3071));
            comboBoxProfiles.Items.Add(new RawProfile("ASUS VivoTab Note 8", "Latitude10RawInputParser", 2047, 2047));
            comboBoxProfiles.Items.Add(new RawProfile("ASUS EP121 / B121", "EP121RawInputParser", 32752, 32752));
            comboBoxProfiles.Items.Add(new RawProfile("ASUS ROGFlowX16 GV601RM", "ROGFlowX16_GV601RM", 3974, 2256));
            comboBoxProfiles.Items.Add(new RawProfile("DELL Latitdue 10", "Latitude10RawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Fujitsu QH55/m (WQ1/m)", "WQ1RawInputParser", 8676, 5424));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo Thinkpad Tablet 2", "Latitude10RawInputParser", 178981547, 100599295));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo Thinkpad Yoga", "ThinkpadYogaRawInputParser", 3516, 1980));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo Thinkpad X1 Yoga(2019)", "ThinkpadX1YogaRawInputParser", 12371, 6959));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo Thinkpad 10(2014)", "Latitude10RawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo Thinkpad Helix(37012J2)", "ThinkpadHelixRawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Lenovo YogaBook", "LenovoYogaBookRawInputParser", 1920, 1200));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface Pro", "SurfaceProRawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface Pro 2", "SurfaceProRawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface Pro 3", "SurfacePro3RawInputParser", 9600, 7184));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface 3", "SurfacePro3RawInputParser", 9600, 7184));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface Pro 4", "SurfacePro4RawInputParser", 9600, 7200));
            comboBoxProfiles.Items.Add(new RawProfile("Microsoft Surface Go", "SurfaceGoRawInputParser", 2496, 1680));
            comboBoxProfiles.Items.Add(new RawProfile("NEC Velsa Pro Type VT(2014)", "Latitude10RawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("Samsung ATIV Pro", "SurfaceProRawInputParser", 65295, 65295));
            comboBoxProfiles.Items.Add(new RawProfile("SONY Vaio DUO 11", "VAIO11RawInputParser", 9529, 7146));
            comboBoxProfiles.Items.Add(new RawProfile("SONY Vaio DUO 13", "VAIOZRawInputParser", 9600, 7200));
            comboBoxProfiles.Items.Add(new RawProfile("VAIO VAIO Z", "VAIOZRawInputParser", 9600, 7200));
            comboBoxProfiles.Items.Add(new RawProfile("VAIO VAIO Z Canvas", "VAIO11RawInputParser", 9529, 7146));
            comboBoxProfiles.Items.Add(new RawProfile("Cube iWork 11", "IWork11RawInputParser", 1920, 1200));
            comboBoxProfiles.Items.Add(new RawProfile("Cube i7 Book", "IWork11RawInputParser", 1920, 1200));
            comboBoxProfiles.Items.Add(new RawProfile("Cube Mix Plus", "CubeMixPlusRawInputParser", 1920, 1080));
            comboBoxProfiles.Items.Add(new RawProfile("Jumper EZPad 5SE", "jumper_ezpad5seRawInputParser", 1920, 1200));
            comboBoxProfiles.Items.Add(new RawProfile("TOSHIBA Dynabook KIRA L93", "DynabookL93RawInputParser", 11751, 6611));
            comboBoxProfiles.Items.Add(new RawProfile("TOSHIBA Dynabook V713", "SurfaceProRawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("TOSHIBA Dynabook V714", "SurfaceProRawInputParser", 4095, 4095));
            comboBoxProfiles.Items.Add(new RawProfile("HUAWEI MateBook", "MatebookRawInputParser", 10159, 6771));
            comboBoxProfiles.Items.Add(new RawProfile("ECS Liva TE10EA3", "EcsLivaTE10Ea3RawInputParser", 1920, 1200));
            comboBoxProfiles.Items.Add(new RawProfile("DosPara raytrektab DG-D08IWP", "RaytrektabDGD08IWPRawInputParser", 800, 1280));
            comboBoxProfiles.Items.Add(new RawProfile("DosPara raytrektab DG-D08IWP2", "RaytrektabDGD08IWPRawInputParser", 1200, 1980));
            comboBoxProfiles.Items.Add(new RawProfile("DosPara raytrektab RT08WT", "RaytrektabDGD08IWP2RawInputParser", 800, 1280));
            comboBoxProfiles.Items.Add(new RawProfile("DosPara raytrektab DG-D10IWP", "RaytrektabDGD08IWP2RawInputParser", 1200, 1980));
            comboBoxProfiles.Items.Add(new RawProfile("DosPara raytrektab DG-D10IWP2", "RaytrektabDGD08IWP2RawInputParser", 1200, 1920));
            comboBoxProfiles.Items.Add(new RawProfile("hp elite 1013 g3", "DynabookL93RawInputParser", 10979, 7319));
            comboBoxProfiles.Items.Add(new RawProfile("hp ENVY x360 13-bd", "EnvXx36013bdRawInputParser", 3980, 2240));
            // Runs after the list is filled, because ReadSetting looks up the stored profile by
            // its text.
            ReadSetting();
        }

        private void radioButtonWQ1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonVivoTab8_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioFloat_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonVaio11_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every check change. An empty selection is replaced by item 0, and that raises
        /// comboBoxProfiles_SelectedIndexChanged, which checks this button.
        /// </summary>
        private void radioButtonSelectProfile_CheckedChanged(object sender, EventArgs e)
        {
            if (comboBoxProfiles.SelectedIndex == -1)
            {
                comboBoxProfiles.SelectedIndex = 0;
            }
        }

        private void comboBoxProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking any profile switches to profile mode. Because both radio buttons share
            // groupBox1, this unchecks radioETC.
            radioButtonSelectProfile.Checked = true;
        }

        private void comboBoxProfiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void label5_Click(object sender, EventArgs e)
        {
            // Copies the profiles to the clipboard as HTML table rows in text order, one row per
            // profile. The first word of each text goes in the maker cell, filled only on a
            // maker's first row. For example, texts "A B" and "A C" give
            // "<tr><td>A</td><td>B</td></tr>" then "<tr><td> </td><td>C</td></tr>". Every text
            // must contain a space, otherwise Substring gets length -1 and throws.
            String html = "";
            String lastMaker = "";
            foreach (RawProfile itm in comboBoxProfiles.Items.Cast<RawProfile>().OrderBy(x => x.ToString()))
            {
                String text = itm.ToString();
                String maker = text.Substring(0, text.IndexOf(" "));
                String model = text.Substring(text.IndexOf(" ") + 1);
                if (lastMaker != maker)
                {
                    html = html + "<tr><td>" + maker + "</td><td>" + model + "</td></tr>\r\n";
                    lastMaker = maker;
                }
                else
                {
                    html = html + "<tr><td> </td><td>" + model + "</td></tr>\r\n";
                }
            }
            Clipboard.SetText(html);
        }

        /// <summary>
        /// Hides the on-cursor opacity controls while auto hide is on.
        /// </summary>
        private void checkBoxAutoHide_CheckedChanged(object sender, EventArgs e)
        {
            labelOCO.Visible = !checkBoxAutoHide.Checked;
            numericUpDownOnCursorOpacity.Visible = !checkBoxAutoHide.Checked;
        }
    }
}
