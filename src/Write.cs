/*
 * Declares the whole-image encoders in _ISource30.dll, one per format. Each takes a destination
 * handle, a pointer to the full pixel buffer and format-specific size, depth, palette and option
 * arguments, and returns a uint. A multi-page TIFF can be written from parallel per-page arrays
 * passed as raw pointers, or page by page through the TiffMultiCB callback. The nested enums
 * supply the numeric codes these calls take for compression, PNG color type, bit depth and flags.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IS3
{
    public class Write
    {
        #region API Prototypes
        /// <summary>
        /// iHeight is signed, unlike the height parameter of the other writers. uUseRLE is a plain
        /// uint rather than an enum.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteBMP")]
        public static extern uint IS3WriteBMP(IntPtr hDest, IntPtr pImg, uint uWidth, int iHeight, uint uBitsPerPixel, uint uColors, IntPtr pPal, ref DPIStruct pDPIStruct, uint uUseRLE);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteTIFF")]
        public static extern uint IS3WriteTIFF(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, [MarshalAs(UnmanagedType.U4)]enumTiffCompressMode uCompMode, ref DPIStruct pDPIStruct, [MarshalAs(UnmanagedType.U4)]enumTiffWriteFlags uFlags);

        /// <summary>
        /// Every per-page argument is a raw pointer passed alongside uPageCount. The caller must
        /// pin or allocate each array and keep it valid for the call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteMultiTIFF")]
        public static extern uint IS3WriteMultiTIFF(IntPtr hDest, IntPtr pImages, IntPtr uWidthArray, IntPtr uHeightArray, IntPtr uBitsPerPixel, IntPtr pPal, IntPtr uCompMode, IntPtr pDPIStructArray, uint uPageCount, [MarshalAs(UnmanagedType.U4)]enumTiffWriteFlags uFlags);


        /// <summary>
        /// Each invocation receives one page's buffer, size, palette, depth, compression and DPI.
        /// The bool return is marshalled as a 4-byte Win32 BOOL by default.
        /// </summary>
        public delegate bool TiffMultiCB(IntPtr pImage, uint nWidth, uint nHeight, IntPtr pPal, uint uBitsPerPixel, [MarshalAs(UnmanagedType.U4)] enumTiffCompressMode uCompMode, ref DPIStruct pDPI, uint uData);

        /// <summary>
        /// pageCallback is marshalled as a native function pointer, which is kept alive by the
        /// marshaller only for the duration of this call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteTiffMultiViaCB")]
        public static extern uint IS3WriteTiffMultiViaCB(IntPtr hDest, [MarshalAs(UnmanagedType.FunctionPtr)]TiffMultiCB pageCallback, uint uUserData, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WritePCX")]
        public static extern uint IS3WritePCX(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteTGA")]
        public static extern uint IS3WriteTGA(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, uint uFlags);

        /// <summary>
        /// Unlike the other writers, this takes uWidthBytes and a gamma double, and both the bit
        /// depth and the color type are enum codes.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WritePNG")]
        public static extern uint IS3WritePNG(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uWidthBytes, [MarshalAs(UnmanagedType.U4)]enumPNGWriteComponentBitDepth uComponentBitDepth, uint uColors, IntPtr pPal, [MarshalAs(UnmanagedType.U4)] enumPNGWriteColorType uColorType, double fGammaVal, ref DPIStruct pDPIStruct, [MarshalAs(UnmanagedType.U4)] enumPNGWriteFlags uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteJPG")]
        public static extern uint IS3WriteJPG(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uQuality, uint uBitsPerPixel, ref DPIStruct pDPIStruct, [MarshalAs(UnmanagedType.U4)]enumJPGWriteFlags uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WritePSD")]
        public static extern uint IS3WritePSD(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, uint uFlags);

        /// <summary>
        /// With no CharSet, pPassword is marshalled as ANSI. pDataArray and dataSizeArray are raw
        /// pointers passed alongside the uTags count.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteTLA")]
        public static extern uint IS3WriteTLA(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, string pPassword, uint uBitsPerPixel, uint uStripSize, [MarshalAs(UnmanagedType.U4)]enumTLAPreFilter uFilterType, uint uPalColors, IntPtr pPal, IntPtr pDataArray, IntPtr dataSizeArray, uint uTags, uint uFlags);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteRGBToWMF")]
        public static extern uint IS3WriteRGBToWMF(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uPlaceable);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteRGBToEMF")]
        public static extern uint IS3WriteRGBToEMF(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uFlags);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteWBMP")]
        public static extern uint IS3WriteWBMP(IntPtr hDest, IntPtr pImg, uint uWidth, uint uHeight, uint uFlags);
        #endregion

        #region Export
        /// <summary>
        /// Bit flags; for example, AppendMode | ZeroIsBlack gives 0x9.
        /// </summary>
        [Flags()]
        public enum enumTiffWriteFlags : uint
        {
            None = 0x0,
            AppendMode = 0x1,
            WriteAs8BitGray = 0x2,      /* Writes data as Grayscale (e.g. TLA CQuant).  Only applies to 32 bit formats */
            Write32BitAsCMYK = 0x4,     /* Writes data as CMYK (default)  Only applies to 32 bit formats */
            ZeroIsBlack = 0x8          /* Feedback as 1-bit image, where zero equals black. The default is that zero equals white. */

        }


        /// <summary>
        /// These are the TIFF compression tag numbers. In decimal, PackBits 0x8005 is 32773 and
        /// Deflate 0x80B2 is 32946.
        /// </summary>
        public enum enumTiffCompressMode : uint
        {
            NoCompression = 0x1,
            RLE_1Bit = 0x2,
            Group3_1Bit = 0x3,
            Group4_1Bit = 0x4,
            JPEG_8GrayOr24Bit = 0x7,
            PackBits = 0x8005, //SAME AS: /* COMPRESS_PACKBITS     = 32773 /* Mac RLE */, (IS3 TIP.COMPRESS_PACKBITS)
            Deflate = 0x80B2  // SAME AS: /* COMPRESS_DEFLATE      = 32946 /* Deflate compression ID */   (IS3 TIP.COMPRESS_DEFLATE)
        }


        /// <summary>
        /// This is a per-component depth, so 8 covers both 8-bit gray and RGB.
        /// </summary>
        public enum enumPNGWriteComponentBitDepth : uint
        {
            Depth_1Bpp = 0x1,
            Depth_8BppOrRGB = 0x8
        }


        /// <summary>
        /// These match the PNG color type bits: 1 for palette, 2 for color and 4 for alpha. So
        /// ColorMapped is 1|2 = 3 and RGBA is 2|4 = 6.
        /// </summary>
        public enum enumPNGWriteColorType : uint
        {
            Gray = 0x0,
            RGB = 0x2,
            ColorMapped = 0x3,
            GrayAlpha = 0x4,
            RGBA = 0x6
        }

        [Flags()]
        public enum enumPNGWriteFlags : uint
        {
            None = 0x0,
            Interlaced = 0x1,
            UseAlpha = 0x2             /* Expands 3 channel to 4 channel and uses alpha channel as black key using defined background if flag is set */

        }

        [Flags()]
        public enum enumJPGWriteFlags : uint
        {
            None = 0x0,
            Progressive = 0x1,
            YCCK = 0x2
        }

        /// <summary>
        /// Standard is Horiz_Subtractive (0x1) | PaethFilter (0x4), which gives 0x5.
        /// </summary>
        [Flags()]
        public enum enumTLAPreFilter : uint
        {
            NoFilter = 0x0,
            Horiz_Subtractive = 0x1,
            Vert_Subtractive = 0x2,
            PaethFilter = 0x4,
            Standard = Horiz_Subtractive | PaethFilter
        }
        #endregion
    }
}
