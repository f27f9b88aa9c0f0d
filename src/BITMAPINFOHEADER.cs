/*
 * Mirrors the Win32 BITMAPINFOHEADER in declaration order. The bit-count enum is marshalled as a
 * 2-byte integer and the compression enum as a 4-byte integer, so later fields keep their native
 * offsets.
 */
using System.Runtime.InteropServices;

namespace IS3
{
    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        public uint biSize;
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        [MarshalAs(UnmanagedType.U2)] 
        public enumBIH_BitCount biBitCount;
        [MarshalAs(UnmanagedType.U4)]
        public enumBIH_Compression biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
    }
}
