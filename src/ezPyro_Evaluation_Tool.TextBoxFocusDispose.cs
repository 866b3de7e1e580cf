/*
 * Text box entry fields keep their value in an eight-character form: on entry the current text is
 * saved in the shared OldRegSetting, and on leaving, text that passes checkRegsString is
 * left-padded with zeros while other text is replaced by the saved value.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// This is the main form of the tool.
    /// </summary>
    public partial class ezPyro_Evaluation_Tool : Form
    {
        #region MouseClickEvents

        private void TextBox_Leave(Object sender, EventArgs e)
        {
            TextBox TextBoxSender = sender as TextBox;
            char[] workstring = new char[8];
            char[] senderchar = TextBoxSender.Text.ToCharArray();
            if (checkRegsString(TextBoxSender.Text))
            {
                //6-->5-->4
                for (int i = 0; i < senderchar.GetLength(0); i++)
                {
                    // Copies the characters from the end backwards so the input is right-aligned,
                    // for example "1A3" fills the last three slots.
                    workstring[workstring.GetLength(0) - (i + 1)] = senderchar[senderchar.GetLength(0) - (i + 1)];
                }
                // Fills the remaining leading slots with '0', so "1A3" becomes "000001A3".
                for (int i = senderchar.GetLength(0); i < workstring.GetLength(0); i++)
                {
                    workstring[workstring.GetLength(0) - (i + 1)] = '0';
                }
                string ConversionString = new string(workstring);
                TextBoxSender.Text = ConversionString;
            }
            else
            {
                // Restores the value saved by TextBox_Enter, which relies on Enter having fired
                // for this box first.
                TextBoxSender.Text = OldRegSetting;
            }
        }

        private void TextBox_Enter(Object sender, EventArgs e)
        {
            TextBox TextBoxSender = sender as TextBox;
            OldRegSetting = TextBoxSender.Text;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
