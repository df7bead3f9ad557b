using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelleTo
{
    /// <summary>
    /// The message box MessageController shows: the caller fills message, icon, Caption and
    /// buttons before showing it, and reads DialogResult, which the pressed button sets, after.
    /// </summary>
    public partial class MessageDisplay : Form
    {
        public string message;
        public Icon icon;
        public string Caption;
        public MessageBoxButtons buttons = MessageBoxButtons.OK;

        public MessageDisplay()
        {
            InitializeComponent();
        }

        private void MessageDisplay_Load(object sender, EventArgs e)
        {
            Text = Caption;
            lblMessage.Text = message;
            if (icon != null) picIcon.Image = icon.ToBitmap();

            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    SetButtons(DialogResult.OK, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    SetButtons(DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    SetButtons(DialogResult.Yes, DialogResult.No, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    SetButtons(DialogResult.Yes, DialogResult.No);
                    break;
                case MessageBoxButtons.RetryCancel:
                    SetButtons(DialogResult.Retry, DialogResult.Cancel);
                    break;
                default:
                    SetButtons(DialogResult.OK);
                    break;
            }
        }

        /// <summary>
        /// Shows one button for each result, left to right, captioned with the result's name. The
        /// first is the default button; a Cancel button also answers Esc.
        /// </summary>
        private void SetButtons(params DialogResult[] results)
        {
            Button[] Buttons = { btnButton1, btnButton2, btnButton3 };
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].Visible = i < results.Length;
                if (i < results.Length)
                {
                    Buttons[i].Text = results[i].ToString();
                    Buttons[i].DialogResult = results[i];
                    if (results[i] == DialogResult.Cancel) CancelButton = Buttons[i];
                }
            }
            AcceptButton = btnButton1;
        }
    }
}
