/*
 * A pair of doubles laid out sequentially for native X/Y arguments.
 */
using System.Runtime.InteropServices;

namespace IS3
{
    [StructLayout(LayoutKind.Sequential)]
    public struct XYdouble
    {
        public double X;
        public double Y;
    }
}
