/*
 * Edge coordinates in left, top, right, bottom order, passed by ref as the JPEG crop rectangle.
 */
using System.Runtime.InteropServices;

namespace IS3
{
	[StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;
    }
}
