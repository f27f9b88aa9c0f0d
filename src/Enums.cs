/*
 * Defines enumerations for image bit depths, compression codes, colour-channel masks, resolution
 * units, font weights, detected file formats and resize polarity, each with an explicit underlying
 * integer type.
 */
using System;

namespace IS3
{
    public enum enumBIH_BitCount : ushort
    {
        /// <summary>
        /// Zero leaves the bit depth to the JPEG or PNG data.
        /// </summary>
        ImpliedBy_JPEG_PNG = 0,
        Monochrome = 1,
        Indexed16 = 4,
        Indexed256 = 8,
        RGB555 = 16,
        RGB = 24,
        RGBA = 32,
    }

    public enum enumBIH_Compression : UInt32
    {
        BI_RGB = 0,
        BI_RLE8 = 1,
        BI_RLE4 = 2,
        BI_BITFIELDS = 3,
        BI_JPEG = 4,
        BI_PNG = 5,
    }

    [Flags]
    public enum enumChannelFlags : UInt32
    {
        NoChannel       = 0,
        RedChannel      = 1 << 0,
        GreenChannel    = 1 << 1,
        BlueChannel     = 1 << 2,
        /// <summary>
        /// Union of the three colour bits, 1 | 2 | 4 = 7.
        /// </summary>
        Channel_RGB     = (1 << 0 | 1 << 1 | 1 << 2),
        Channel_4       = 1 << 3,
        Channel_5       = 1 << 4,
        Channel_6       = 1 << 5,
        Channel_7       = 1 << 6,
        Channel_8       = 1 << 7,
		/// <summary>
		/// Bit 8 (256) sits above the eight channel bits, so it combines with any channel mask.
		/// </summary>
		Traditional     = 1 << 8,
    }

    public enum enumDPIUnits : UInt32
    {
        /// <summary>
        /// Numbering starts at 1, so a zeroed value matches no member.
        /// </summary>
        NoUnits = 1,
        PixelsPerInch = 2,
        PixelsPerCM = 3,
    }

    /// <summary>
    /// Values are the LOGFONT weights, 0 and 100 to 900 in steps of 100, marshalled as a 32-bit int.
    /// </summary>
    public enum enumFontWeight : int
    {
        DontCare = 0,
        Thin = 100,
        ExtraLight = 200,
        Light = 300,
        Normal = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        ExtraBold = 800,
        Heavy = 900,
    }

    public enum enumGuessFileType : UInt32
    {
        /// <summary>
        /// Zero, the default of an unset value, means the format was not recognised.
        /// </summary>
        Unknown = 0,
        BMP = 1,
        GIF = 2,
        JPG = 3,
        PNG = 4,
        PCX = 5,
        TIFF = 6,
        WMF = 7,
        EMF = 8,
        PAX = 9,
        PSD = 10,
        TLA_Encrypted = 11,
        TLA_Unencrypted = 12,
        WBMP = 13,
        TGA = 14,
        PCD_IndexOverview = 15,
        PCD = 16,
    }

    public enum enumResizeFlags : UInt32
    {
        /// <summary>
        /// Zero is the default, so an unset value means BlackIsZero.
        /// </summary>
        BlackIsZero = 0,
        WhiteIsZero = 1
    }
}
