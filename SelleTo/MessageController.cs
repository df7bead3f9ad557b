/*
 * Shows the MessageDisplay form as a top-most modal dialog, 100 pixels below and to the right of a
 * parent form or the host application's window. Overloads without a parent connect to the host
 * through QWHelpers and read its window position. When the host window is minimised, or in the
 * icon-only overload when no host connection comes back, the dialog opens with its default
 * positioning instead. Each overload disposes the form after the modal call returns, and the ones
 * taking Buttons return its DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SelleTo
{
    public class MessageController
    {
        public static void ShowMessage(Form parent, string Message, Icon msgIcon, string Caption="")
        {
            MessageDisplay msg = new MessageDisplay();
            msg.message = Message;
            msg.icon = msgIcon;
            msg.Caption = Caption;
            msg.TopMost = true;

            // The offset uses the parent's own Top and Left, so the dialog sits 100 pixels inside
            // the parent's top-left corner.
            PlaceMessage(parent, msg, parent.Top + 100, parent.Left + 100);
            msg.Dispose();
        }

        public static void ShowMessage(Form parent, string Message, string Caption="")
        {
            ShowMessage(parent, Message, SystemIcons.Information, Caption);
        }

        public static void ShowMessage(string Message, string Caption="")
        {
            ShowMessage(Message, SystemIcons.Information, Caption);
        }

        public static void ShowMessage(string Message, Icon icon, string Caption="")
        {
            QuoteWerks.Application _QWApp = QWHelpers.ConnectToQuoteWerks();

            MessageDisplay msg = new MessageDisplay();
            msg.message = Message;
            msg.icon = icon;
            msg.Caption = Caption;
            msg.TopMost = true;

            if (_QWApp == null)
            {
                //make sure we do a modal form so it doesn't disappear too quickly.
                msg.ShowDialog();
            }
            else
            {
                // The host window's handle becomes the dialog's owner, and its rectangle sets the
                // position.
                QWWindowPosition qw = new QWWindowPosition(QWHelpers.ConnectToQuoteWerks());

                if (qw.QWIsMinimized)
                {
                    //make sure we do a modal form so it doesn't disappear too quickly.
                    msg.ShowDialog();
                }
                else
                {
                    PlaceMessage(qw.hwnd, msg, qw.rect.Top + 100, qw.rect.Left + 100);
                }
            }
            msg.Dispose();
        }

        /// <summary>
        /// ShowDialog blocks until the user closes the form, so the DialogResult returned is the
        /// button they pressed.
        /// </summary>
        public static DialogResult ShowMessage(Form parent, string Message, Icon msgIcon, MessageBoxButtons Buttons, string Caption="")
        {
            MessageDisplay msg = new MessageDisplay();
            msg.message = Message;
            msg.icon = msgIcon;
            msg.Caption = Caption;
            msg.TopMost = true;
            msg.buttons = Buttons;

            PlaceMessage(parent, msg, parent.Top + 100, parent.Left + 100);
            msg.Dispose();

            return msg.DialogResult;
        }

        public static DialogResult ShowMessage(string Message, Icon msgIcon, MessageBoxButtons Buttons, string Caption="")
        {
            QWWindowPosition qw = new QWWindowPosition(QWHelpers.ConnectToQuoteWerks());

            MessageDisplay msg = new MessageDisplay();
            msg.message = Message;
            msg.icon = msgIcon;
            msg.Caption = Caption;
            msg.TopMost = true;
            msg.buttons = Buttons;

            if (qw.QWIsMinimized)
            {
                msg.ShowDialog();
            }
            else
            {
                PlaceMessage(qw.hwnd, msg, qw.rect.Top + 100, qw.rect.Left + 100);
            }
            msg.Dispose();

            return msg.DialogResult;
        }

        /// <summary>
        /// Defaults to the question icon, while the parentless overloads without Buttons default to
        /// the information icon.
        /// </summary>
        public static DialogResult ShowMessage(string Message, MessageBoxButtons Buttons, string Caption="")
        {
            return ShowMessage(Message, SystemIcons.Question, Buttons, Caption);
        }

        private static void PlaceMessage(MessageDisplay msg, int Top, int Left)
        {
            // Manual start position makes the Top and Left set next take effect instead of being
            // replaced by the form's default placement.
            msg.StartPosition = FormStartPosition.Manual;
            msg.TopMost = true;
            msg.Top = Top;
            msg.Left = Left;

            msg.ShowDialog();
        }

        private static void PlaceMessage(Form parent, MessageDisplay msg, int Top, int Left)
        {
            msg.StartPosition = FormStartPosition.Manual;
            msg.TopMost = true;
            msg.Top = Top;
            msg.Left = Left;

            msg.ShowDialog(parent);
        }

        private static void PlaceMessage(IntPtr ParentHwnd, MessageDisplay msg, int Top, int Left)
        {
            msg.StartPosition = FormStartPosition.Manual;
            msg.TopMost = true;
            msg.Top = Top;
            msg.Left = Left;

            // The handle is wrapped so it can be passed to ShowDialog as the owner window.
            msg.ShowDialog(new WindowWrapper(ParentHwnd));
        }
    }
}
