/*
 * A CheckBox and a Button that each turn off ControlStyles.Selectable in their constructor, so
 * neither can be selected to receive focus.
 */
using System.Windows.Forms;

namespace TouchKeyboard
{
    class NoActivateCheckBox :CheckBox
    {
        public NoActivateCheckBox()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
    /// <summary>
    /// アクティブにならないButton
    /// </summary>
    class NoActiveButton :Button
    {
        public NoActiveButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
