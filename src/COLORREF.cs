/*
 * Packs a four-byte color with red at offset 0 and blue at offset 2, the reverse of RGBQUAD's
 * order.
 */
using System.Runtime.InteropServices;

namespace IS3
{
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct COLORREF
    {
        [FieldOffset(0)]
        public byte bytRed;

        [FieldOffset(1)]
        public byte bytGreen;

        [FieldOffset(2)]
        public byte bytBlue;

        [FieldOffset(3)]
        public byte bytReserved;
    }
}
