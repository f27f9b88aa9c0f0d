using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// Blue sits at offset 0 and red at 2, the Win32 palette order that every pPal takes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct RGBQUAD
    {
        [FieldOffset(0)]
        public byte rgbBlue;

        [FieldOffset(1)]
        public byte rgbGreen;

        [FieldOffset(2)]
        public byte rgbRed;

        [FieldOffset(3)]
        public byte rgbReserved;
    }
}
