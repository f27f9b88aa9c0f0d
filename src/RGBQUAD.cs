using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// Red sits at offset 0 here, the order the rgb field names suggest.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct RGBQUAD
    {
        [FieldOffset(0)]
        public byte rgbRed;

        [FieldOffset(1)]
        public byte rgbGreen;

        [FieldOffset(2)]
        public byte rgbBlue;

        [FieldOffset(3)]
        public byte rgbReserved;
    }
}
