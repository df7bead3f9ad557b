using System;
using System.Windows.Forms;

namespace SelleTo
{
    /// <summary>
    /// A native window handle as a dialog owner.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
