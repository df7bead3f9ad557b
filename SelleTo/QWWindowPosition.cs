using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelleTo
{
    /// <summary>
    /// Finds the QuoteWerks main window. The constructors that take a form also show it modally
    /// over that window, so the caller continues once the form is closed. Where no QuoteWerks
    /// window is found, or it is minimised, the form shows at its default place and no native
    /// call is made.
    /// </summary>
    public class QWWindowPosition
    {
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        public QWWindowPosition(QuoteWerks.Application QWApp)
        {
            // The automation object does not give its window, so the window is that of the
            // process whose main window caption starts with "QuoteWerks".
            int OwnId = Process.GetCurrentProcess().Id;
            foreach (Process p in Process.GetProcesses())
            {
                if (p.Id != OwnId && p.MainWindowHandle != IntPtr.Zero && p.MainWindowTitle.StartsWith("QuoteWerks"))
                {
                    hwnd = p.MainWindowHandle;
                    break;
                }
            }

            if (hwnd != IntPtr.Zero)
            {
                QWIsMinimized = IsIconic(hwnd);
                RECT r;
                GetWindowRect(hwnd, out r);
                rect = r;
            }
            else
            {
                QWIsMinimized = true;
            }
        }

        /// <summary>
        /// Shows the form centred over QuoteWerks.
        /// </summary>
        public QWWindowPosition(QuoteWerks.Application QWApp, Form form) : this(QWApp)
        {
            Show(form, null, (rect.Bottom - rect.Top - form.Height) / 2, (rect.Right - rect.Left - form.Width) / 2);
        }

        /// <summary>
        /// Shows the form, owned by Parent, Offset pixels down and right from the top-left corner
        /// of QuoteWerks.
        /// </summary>
        public QWWindowPosition(QuoteWerks.Application QWApp, Form form, Form Parent, int Offset) : this(QWApp, form, Parent, Offset, Offset)
        {
        }

        /// <summary>
        /// As above, with separate offsets: TopOffset down and LeftOffset right (the one caller
        /// passes 25, 400).
        /// </summary>
        public QWWindowPosition(QuoteWerks.Application QWApp, Form form, Form Parent, int TopOffset, int LeftOffset) : this(QWApp)
        {
            Show(form, Parent, TopOffset, LeftOffset);
        }

        public IntPtr hwnd { get; private set; }

        public RECT rect { get; private set; }

        /// <summary>
        /// True when QuoteWerks is minimised or no window of it was found: there is then no place
        /// to show a form over.
        /// </summary>
        public bool QWIsMinimized { get; private set; }

        private void Show(Form form, Form Parent, int TopOffset, int LeftOffset)
        {
            if (!QWIsMinimized)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Top = rect.Top + TopOffset;
                form.Left = rect.Left + LeftOffset;
            }

            if (Parent != null)
            {
                form.ShowDialog(Parent);
            }
            else if (!QWIsMinimized)
            {
                form.ShowDialog(new WindowWrapper(hwnd));
            }
            else
            {
                form.ShowDialog();
            }
        }
    }
}
