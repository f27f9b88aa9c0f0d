using System;
using System.Drawing;           // Gdi+
using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// class for Matrix-Functionality
    /// </summary>
    public class Matrix
    {
        #region  DLL imports

        /// <summary>
        /// This function performs a gaussian blur function acting like in Photoshop.
        /// </summary>
        /// <param name="pInput"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pOutput"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="fSigma"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GaussianBlurImage")]
        public static extern bool IS3GaussianBlurImage(IntPtr pInput, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pOutput, UInt32 uOutRowStride, double fSigma, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This function applies an unsharp mask to the image.
        /// </summary>
        /// <param name="pInput"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pOutput"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uThreshold"></param>
        /// <param name="fAmount"></param>
        /// <param name="fSigma"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3UnsharpMaskImage")]
        public static extern bool IS3UnsharpMaskImage(IntPtr pInput, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pOutput, UInt32 uOutRowStride,
            UInt32 uThreshold, double fAmount, double fSigma, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This functions sharpens an image in 8 bit or 24/32 bit color.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pOut"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uLevel"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SharpenImage")]
        public static extern bool IS3SharpenImage(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pOut, UInt32 uOutRowStride, UInt32 uLevel, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This function blurs a raw image.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pOut"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uLevel"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3BlurImage")]
        public static extern bool IS3BlurImage(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pOut, UInt32 uOutRowStride, UInt32 uLevel, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This function applies a 3x3 Median filter to the passed image.
        /// \warning This function is slow.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pOut"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3MedianFilterImage")]
        public static extern bool IS3MedianFilterImage(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pOut, UInt32 uOutRowStride, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This function applies a matrix to an image.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pImageOut"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uDoFeedback"></param>
        /// <param name="fFeedback"></param>
        /// <param name="pMatrix"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ApplyMatrixToImage")]
        public static extern bool IS3ApplyMatrixToImage(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pImageOut, UInt32 uOutRowStride, UInt32 uDoFeedback, double fFeedback, IntPtr pMatrix, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// This function applies a convolution filter to the image.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uInRowStride"></param>
        /// <param name="pImageOut"></param>
        /// <param name="uOutRowStride"></param>
        /// <param name="uFilterCols"></param>
        /// <param name="uFilterRows"></param>
        /// <param name="pFilter"></param>
        /// <param name="k"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ApplyConvolutionFilterToImage")]
        public static extern bool IS3ApplyConvolutionFilterToImage(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uInRowStride, IntPtr pImageOut, UInt32 uOutRowStride, UInt32 uFilterCols, UInt32 uFilterRows, IntPtr pFilter, double k, [MarshalAs(UnmanagedType.U4)] enumChannelFlags uFlags);

        /// <summary>
        /// Applies LUT and crossover matrix (if not NULL).
        /// </summary>
        /// <param name="pRGB"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uRowStride"></param>
        /// <param name="pLUT"></param>
        /// <param name="pMatrix"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ApplyLUTAndCrossoverMatrixToRGB")]
        public static extern bool IS3ApplyLUTAndCrossoverMatrixToRGB(IntPtr pRGB, UInt32 uWidth, UInt32 uHeight, UInt32 uRowStride, IntPtr pLUT, IntPtr pMatrix);

        /// <summary>
        /// This function applies a morphologic dilatation to the image.
        /// </summary>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3MorphoDilationGray")]
        public static extern bool IS3MorphoDilationGray(IntPtr pInGray, UInt32 w, UInt32 h, UInt32 uInRowStride, IntPtr pMask, Int32 N, IntPtr pOutGray, UInt32 uOutRowStride);

        /// <summary>
        /// This function applies a morphologic erosion to the image.
        /// </summary>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3MorphoErosionGray")]
        public static extern bool IS3MorphoErosionGray(IntPtr pInGray, UInt32 w, UInt32 h, UInt32 uInRowStride, IntPtr pMask, Int32 N, IntPtr pOutGray, UInt32 uOutRowStride);

        #endregion


    }
}
