/*
 * Describes a font in the native field order. CharSet.Auto picks the character width for the face
 * name, so the struct's size depends on the platform.
 */
using System.Runtime.InteropServices;

namespace IS3
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct LOGFONT
    {
        public int lfHeight;

        public int lfWidth;

        public int lfEscapement;

        public int lfOrientation;

        [MarshalAs(UnmanagedType.I4)]
        public enumFontWeight lfWeight;

        /// <summary>
        /// Each flag is forced to one byte. Default bool marshalling uses four bytes, which would
        /// shift every later field.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool lfItalic;

        [MarshalAs(UnmanagedType.U1)]
        public bool lfUnderline;

        [MarshalAs(UnmanagedType.U1)]
        public bool lfStrikeOut;

        public byte lfCharSet;

        public byte lfOutPrecision;

        public byte lfClipPrecision;

        public byte lfQuality;

        public byte lfPitchAndFamily;

        /// <summary>
        /// The face name is stored inline as a fixed 32-character buffer rather than as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }
}
