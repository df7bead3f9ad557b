using System.Runtime.InteropServices;

namespace SelleTo
{
    /// <summary>
    /// A window rectangle in screen coordinates, as the native GetWindowRect fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
