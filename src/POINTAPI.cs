/*
 * Integer x/y pair laid out sequentially for native point arguments.
 */
using System.Runtime.InteropServices;

namespace IS3 
{
	[StructLayout(LayoutKind.Sequential)]
    public struct POINTAPI
    {
        public int x;
        public int y;
    }
}
