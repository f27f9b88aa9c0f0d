/*
 * Declares the line-at-a-time encoders in _ISource30.dll. For each format, an Init call takes the
 * destination and the image description and returns an IntPtr session handle. WriteNext is then
 * called with that handle and one row pointer per call, and Destroy takes the same handle to end
 * the session. The Init parameters follow the matching whole-image writers in Write, minus the
 * pixel pointer, and reuse Write's enums.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IS3
{
    public class WriteL
    {
        #region "API Prototypes"


        /// <summary>
        /// iColors is signed here, while Write.IS3WriteBMP takes a uint uColors.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWriteBMPLines")]
        public static extern IntPtr IS3InitWriteBMPLines(IntPtr hDest, uint uWidth, int iHeight, uint uBitsPerPixel, int iColors, IntPtr pPal, ref DPIStruct pDPIStruct, uint uFlags);

        /// <summary>
        /// Call once per row, passing the handle from IS3InitWriteBMPLines and a pointer to that
        /// row's pixels; the bool reports that row's outcome.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextBMPLine")]
        public static extern bool IS3WriteNextBMPLine(IntPtr hSingle, IntPtr pRow);

        /// <summary>
        /// Takes the handle returned by IS3InitWriteBMPLines; the other formats' Destroy calls
        /// follow the same pattern.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWriteBMPLines")]
        public static extern bool IS3DestroyWriteBMPLines(IntPtr hSingle);


        /// <summary>
        /// Unlike the BMP, TIFF, PNG and JPG Init calls, this one has no DPIStruct parameter, and
        /// neither does the TGA call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWritePCXLines")]
        public static extern IntPtr IS3InitWritePCXLines(IntPtr hDest, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextPCXLine")]
        public static extern bool IS3WriteNextPCXLine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWritePCXLines")]
        public static extern bool IS3DestroyWritePCXLines(IntPtr hSingle);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWriteTGALines")]
        public static extern IntPtr IS3InitWriteTGALines(IntPtr hDest, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextTGALine")]
        public static extern bool IS3WriteNextTGALine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWriteTGALines")]
        public static extern bool IS3DestroyWriteTGALines(IntPtr hSingle);


        /// <summary>
        /// Reuses Write.enumTiffCompressMode, so a code such as PackBits (0x8005) reaches this call
        /// unchanged.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWriteTIFFLines")]
        public static extern IntPtr IS3InitWriteTIFFLines(IntPtr hDest, uint uWidth, uint uHeight, uint uBitsPerPixel, IntPtr pPal, [MarshalAs(UnmanagedType.U4)] Write.enumTiffCompressMode uCompMode, ref DPIStruct pDPIStruct, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextTIFFLine")]
        public static extern bool IS3WriteNextTIFFLine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWriteTIFFLines")]
        public static extern bool IS3DestroyWriteTIFFLines(IntPtr hSingle);


        /// <summary>
        /// Uses the same parameters as Write.IS3WritePNG without pImg; rows arrive later through
        /// IS3WriteNextPNGLine.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWritePNGLines")]
        public static extern IntPtr IS3InitWritePNGLines(IntPtr hDest, uint uWidth, uint uHeight, uint uWidthBytes, [MarshalAs(UnmanagedType.U4)] Write.enumPNGWriteComponentBitDepth uBitDepth, uint uColors, IntPtr pPal, [MarshalAs(UnmanagedType.U4)] Write.enumPNGWriteColorType uColorType, double fGammaVal, ref DPIStruct pDPIStruct, [MarshalAs(UnmanagedType.U4)] Write.enumPNGWriteFlags uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextPNGLine")]
        public static extern bool IS3WriteNextPNGLine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWritePNGLines")]
        public static extern bool IS3DestroyWritePNGLines(IntPtr hSingle);


        /// <summary>
        /// Mirrors Write.IS3WriteJPG without pImg, and uQuality is passed through as given.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWriteJPGLines")]
        public static extern IntPtr IS3InitWriteJPGLines(IntPtr hDest, uint uWidth, uint uHeight, uint uQuality, uint uBitsPerPixel, ref DPIStruct pDPIStruct, [MarshalAs(UnmanagedType.U4)] Write.enumJPGWriteFlags uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextJPGLine")]
        public static extern bool IS3WriteNextJPGLine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWriteJPGLines")]
        public static extern bool IS3DestroyWriteJPGLines(IntPtr hSingle);


        /// <summary>
        /// pPassword is marshalled as ANSI by default. pDataArray and dataSizeArray are raw
        /// pointers that the caller keeps valid during this call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3InitWriteTLALines")]
        public static extern IntPtr IS3InitWriteTLALines(IntPtr hDest, uint uWidth, uint uHeight, string pPassword, uint uBitsPerPixel, uint uStripSize, [MarshalAs(UnmanagedType.U4)] Write.enumTLAPreFilter uFilterType, uint uPalColors, IntPtr pPal, IntPtr pDataArray, IntPtr dataSizeArray, uint uTags, uint uFlags);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextTLALine")]
        public static extern bool IS3WriteNextTLALine(IntPtr hSingle, IntPtr pRow);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWriteTLALines")]
        public static extern bool IS3DestroyWriteTLALines(IntPtr hSingle);
        #endregion
    }
}
