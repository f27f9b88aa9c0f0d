/*
 * Exposes the native _ISource30.dll image routines to .NET as static extern methods grouped by
 * task: channel and format conversion, histograms, crops and fills, drawing, color matching,
 * quantization, warping, deinterlacing and color-space conversion. Callers pass raw unmanaged
 * buffers as IntPtr along with width, height, pixel size and row strides. Nothing here allocates,
 * pins or frees that memory, so each buffer must stay valid and large enough for the whole call.
 * The only managed logic is the Deinterlace wrapper, which packs a method and a sub-option into
 * one flags word before calling a private native entry.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// Has no instance state: every member is static. The nested enums give typed values for the
    /// native flags parameters, and each enum parameter is forced to a 4-byte unsigned value with
    /// MarshalAs U4.
    /// </summary>
    public class Proc
    {
        #region Conversion

        /// <summary>
        /// Each import binds to the exported symbol named in EntryPoint. No CallingConvention is
        /// set, so the platform default applies, and every bool return or argument is marshaled as
        /// a 4-byte Win32 BOOL. This call has no output pointer, so any result is written back into
        /// pInput.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ImageToGrayScale")]
        public static extern bool IS3ImageToGrayScale(IntPtr pInput, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uColorBGR);

        /// <summary>
        /// Input and output each carry their own row stride, so p8Bit must hold at least uHeight
        /// rows of uOutRowStride bytes, independent of how the source rows are padded.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ImageToGrayScale8Bit")]
        public static extern bool IS3ImageToGrayScale8Bit(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uInRowStride, IntPtr p8Bit, uint uOutRowStride, uint uColorBGR);

        /// <summary>
        /// Takes no bytes-per-pixel argument, unlike the generic routines, so the pixel size is set
        /// by the entry point, not the caller. The result overwrites pRGB.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToBGR")]
        public static extern bool IS3RGBToBGR(IntPtr pRGB, uint uWidth, uint uHeight, uint uRowStride);

        /// <summary>
        /// Like the RGB swap above but for the four-channel layout, again in place with a single
        /// stride.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBAToBGRA")]
        public static extern bool IS3RGBAToBGRA(IntPtr pRGBA, uint uWidth, uint uHeight, uint uRowStride);

        /// <summary>
        /// Writes into a separate buffer because each output pixel gains a channel. uOutRowStride
        /// must therefore allow for the wider pixels, and uFillAlpha supplies the value for the
        /// added channel.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToRGBA")]
        public static extern bool IS3RGBToRGBA(IntPtr pRGB, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pRGBAOut, uint uOutRowStride, uint uFillAlpha);

        /// <summary>
        /// All planes go into the single pOutPlanes block and share one uOutRowStride. The caller
        /// sizes that block for uBytesPerPixel planes of uHeight rows each.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SplitImage")]
        public static extern bool IS3SplitImage(IntPtr pInput, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uInRowStride, IntPtr pOutPlanes, uint uOutRowStride);

        /// <summary>
        /// The counterpart of IS3SplitImage. uBytesPerPixel tells it how many planes to read from
        /// pInputPlanes and interleave into pOutput.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3CombineImageChannels")]
        public static extern bool IS3CombineImageChannels
            (IntPtr pInputPlanes, uint uWidth, uint uHeight, uint uBytesPerPixel, uint uInRowStride,
             IntPtr pOutput, uint uOutRowStride);

        /// <summary>
        /// pPal points to an unmanaged palette of uColors entries, which the caller allocates and
        /// keeps alive for the call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS38BitToRGB")]
        public static extern bool IS38BitToRGB(IntPtr p8Bit, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pRGB, uint uOutRowStride, uint uColors, IntPtr pPal, uint uColorBGR);

        /// <summary>
        /// Same parameters as IS38BitToRGB, but writes four-channel pixels, so pRGBA needs a
        /// correspondingly larger uOutRowStride.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS38BitToRGBA")]
        public static extern bool IS38BitToRGBA(IntPtr p8Bit, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pRGBA, uint uOutRowStride, uint uColors, IntPtr pPal, uint uColorBGRA);

        /// <summary>
        /// Three buffers with three independent strides: the colour source, the alpha plane and the
        /// merged output.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3CombineRGBAndAToRGBA")]
        public static extern bool IS3CombineRGBAndAToRGBA(IntPtr pRGB, uint uWidth, uint uHeight, uint uRGBRowStride,
            IntPtr pAlpha, uint uARowStride, IntPtr pRGBA, uint uRGBARowStride, uint uFillAlpha);

        /// <summary>
        /// The reverse of IS3CombineRGBAndAToRGBA. Note that the parameter order puts each buffer
        /// directly before its own stride.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SplitRGBAToRGBPlusA")]
        public static extern bool IS3SplitRGBAToRGBPlusA(IntPtr pRGBA, uint uWidth, uint uHeight, uint uRGBARowStride,
            IntPtr pRGB, uint uRGBRowStride, IntPtr pAlpha, uint uARowStride);

        /// <summary>
        /// pOrderArray is an unmanaged array with uOrderArraySize elements. A managed array must be
        /// pinned or copied out before its address is passed here.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ReorderChannels")]
        public static extern bool IS3ReorderChannels(IntPtr pInput, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uInRowStride, IntPtr pOutput, uint uOutRowStride, IntPtr pOrderArray, uint uOrderArraySize);

        /// <summary>
        /// clrBlend is passed by ref, so the native side receives a pointer to the caller's
        /// COLORREF rather than a copy of its value.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlendSolidColor")]
        public static extern bool IS3AlphaBlendSolidColor(IntPtr pRGBA, uint uWidth, uint uHeight, uint uRowStride,
            ref COLORREF clrBlend, uint uColorBGR); // clrBlend alpha ignored

        /// <summary>
        /// bPadRows is a managed bool and crosses as a 4-byte BOOL. uBPP is the packed bit depth of
        /// the output.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Pack8BitBuffer")]
        public static extern bool IS3Pack8BitBuffer(IntPtr pInput, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pOutput, uint uBPP, bool bPadRows, uint uOutRowStride);

        /// <summary>
        /// Unlike IS3Pack8BitBuffer, this has neither an input nor an output row stride, so the two
        /// calls are not exact mirrors in how rows are laid out.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3UnpackBufferTo8Bit")]
        public static extern bool IS3UnpackBufferTo8Bit(IntPtr pInput, uint uWidth, uint uHeight,
            uint uInBPP, IntPtr pOut8Bit);

        /// <summary>
        /// The offsets are signed ints, so a shift can go left or up. uFlags uses the channel-flags
        /// enum, marshaled as a 32-bit unsigned value.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ShiftImageChannels")]
        public static extern bool IS3ShiftImageChannels(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uInRowStride, IntPtr pOutImage, uint uOutRowStride, int iXOffset, int iYOffset,
            uint uBackGround, [MarshalAs(UnmanagedType.U4)]enumChannelFlags uFlags);

        #endregion

        #region General Image Processing

        /// <summary>
        /// Sizes are given in bytes per row, not pixels. Differing source and destination widths
        /// let rows be copied between buffers with different padding.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3CopyBuffer")]
        public static extern bool IS3CopyBuffer(IntPtr pSourceBuf, uint uSourceWidthBytes,
            uint uSourceHeight, uint uDestWidthBytes, IntPtr pDestBuf);

        /// <summary>
        /// pLUTs points to an unmanaged lookup-table block whose size is tied to uBytesPerPixel by
        /// the trailing comment.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ApplyLUTsToImage")]
        public static extern bool IS3ApplyLUTsToImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, IntPtr pLUTs); // uBytesPerPixel must == sizeof(LUTS structure)

        /// <summary>
        /// fGamma crosses as a double. uChannel4 is a plain uint with no enum behind it.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AdjustGamma")]
        public static extern bool IS3AdjustGamma(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, double fGamma, uint uChannel4);

        /// <summary>
        /// Takes the same percentage thresholds as IS3HistogramEqualizeImage below, but has no
        /// channel-flags argument.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3BrightnessHistogramEqualizeImage")]
        public static extern bool IS3BrightnessHistogramEqualizeImage(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uLoThresh, uint uHiThresh);

        /// <summary>
        /// MarshalAs U4 makes the enum travel as a 32-bit unsigned value whatever its declared
        /// underlying type.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HistogramEqualizeImage")]
        public static extern bool IS3HistogramEqualizeImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uLoThresh, uint uHiThresh,
            [MarshalAs(UnmanagedType.U4)]enumChannelFlags uFlags);
            // uLoThresh/uHiThresh are 0-100 (percentages) that specify the values
            // you want at the low/high ends of the output.  Wherever you set them,
            // there will be fewer pixels on the other side.  They must have a
            // spread (if equal, there would be divide by 0).  Swapping them inverts.
            //
            // Typically, you want output from 0-99 - set uLoThresh to 0 and uHiThresh to 99.
            //
            // uChanFlags can disable equalization on one or more color channels.

        [DllImport("_ISource30.dll", EntryPoint = "_IS3BrightnessHistogramStretchImage")]
        public static extern bool IS3BrightnessHistogramStretchImage(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, double fLowLimit, double fHighLimit);

        /// <summary>
        /// The HSL variant takes a raw uint uFlags instead of the channel-flags enum, so no typed
        /// value guards what is passed.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3BrightnessHistogramStretchImageInHSL")]
        public static extern bool IS3BrightnessHistogramStretchImageInHSL(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, double fLowLimit, double fHighLimit, uint uFlags);

        /// <summary>
        /// Limits are doubles here, while HistogramEqualize takes uint thresholds on the same 0–100
        /// scale.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HistogramStretchImage")]
        public static extern bool IS3HistogramStretchImage(IntPtr pImage, uint uWidth,
            uint uHeight, uint uBytesPerPixel, uint uRowStride, double fLowLimit, double fHighLimit,
                [MarshalAs(UnmanagedType.U4)]enumChannelFlags uFlags);
            // fLowLimit and fHighLimit are 0-100 percentages that tell where
            // to set the "end points" of the stretch.  Source colors below
            // the lower percentage and above the higher one will be clipped.
            // The limits may not be equal, because this would cause a divide
            // by zero.  Lower/higher can be swapped, though.
            //
            // uFlags can disable change on specific channels.
            //
            // Results usually look the same for RGB and HSL stretching, but different
            // from HistogramEqualize

        [DllImport("_ISource30.dll", EntryPoint = "_IS3HistogramStretchGrayscale")]
        public static extern bool IS3HistogramStretchGrayscale(IntPtr p8Bit, uint uWidth,
            uint uHeight, uint uRowStride, double fLowLimit, double fHighLimit);
            // as above, for 8-Bit grayscale images

        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetBrightnessHistogram")]
        public static extern bool IS3GetBrightnessHistogram(IntPtr pImage, uint uWidth, uint uHeight,
           uint uBytesPerPixel, uint uRowStride, IntPtr pHisto, uint uColorBGR); // pHisto must be 256 longs

        /// <summary>
        /// 1024 is four times the 256 entries of the brightness histogram, leaving room for four
        /// per-channel tables in one caller-allocated block.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetImageChannelHistograms")]
        public static extern bool IS3GetImageChannelHistograms(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, IntPtr pHisto); // pHisto must be 1024 longs

        /// <summary>
        /// The output is just two counts, so pHisto can be a two-element unmanaged array.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetOneBitHistogram")]
        public static extern bool IS3GetOneBitHistogram(IntPtr pImage, uint uWidth, uint uHeight,
            uint uRowStride, IntPtr pHisto, uint uFlags); // pHisto must be 2 longs
            // uFlags can specify what 1-bit buffer is called "background"

        #endregion

        #region flips, crops & FillRect
        // ---------------------------------------------------------------
        // flips, crops and FillRect

        [DllImport("_ISource30.dll", EntryPoint = "_IS3CropImage")]
        public static extern bool IS3CropImage(IntPtr pIn, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pOut, uint uOutRowStride, ref RECT cropRect, uint uBytesPerPixel);

        /// <summary>
        /// Has no bytes-per-pixel parameter; the 1-bit layout is fixed by the entry point. cropRect
        /// is passed by reference.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Crop1Bit")]
        public static extern bool IS3Crop1Bit(IntPtr pIn, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr pOut, uint uOutRowStride, ref RECT cropRect);

        /// <summary>
        /// Needs only the stride and height: it works on whole rows, so pixel width and format do
        /// not matter.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3VerticalFlipImage")]
        public static extern bool IS3VerticalFlipImage(IntPtr pBuffer, uint uRowStride, uint uHeight);

        /// <summary>
        /// Needs width and bytes per pixel, because it reorders pixels within each row rather than
        /// moving whole rows.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HorizontalFlipImage")]
        public static extern bool IS3HorizontalFlipImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride);

        /// <summary>
        /// The 1-bit counterpart of the horizontal flip, working in place on p1Bit.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FlipHorizontal1Bit")]
        public static extern bool IS3FlipHorizontal1Bit(IntPtr p1Bit, uint uWidth, uint uHeight, uint uRowStride);

        /// <summary>
        /// The colour is a plain uint, uColorSpec. uColorBGR is another plain uint passed alongside
        /// it.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FillSolidRect")]
        public static extern bool IS3FillSolidRect(IntPtr pImage, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uRowStride, ref RECT fillRect, uint uColorSpec, uint uColorBGR);

        /// <summary>
        /// The 1-bit fill takes uIdxFill, an index, instead of a colour value.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FillSolidRect1Bit")]
        public static extern bool IS3FillSolidRect1Bit(IntPtr p1Bit, uint uWidth, uint uHeight,
            uint uRowStride, ref RECT fillRect, uint uIdxFill);

        /// <summary>
        /// Both the rectangle and the blend colour go by reference, fOpacity is a double, and the
        /// flags use the enum below.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FillTransparentRectOnImage")]
        public static extern bool IS3FillTransparentRectOnImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, ref RECT pFillRect, ref COLORREF clrBlend, double fOpacity,
            [MarshalAs(UnmanagedType.U4)] enumFillTranspRECTFlags uFlags);

        /// <summary>
        /// The values are separate bits and can be OR-ed: OrderBGR | RetainAlpha gives 0x3, and
        /// None (0) sets neither.
        /// </summary>
        [Flags]
        public enum enumFillTranspRECTFlags : uint
        {
            None = 0x0,
            OrderBGR = 0x1,
            RetainAlpha = 0x2
        }

        #endregion

        #region Flood Fill, Polygon Fill & Ellipse

        /// <summary>
        /// The start point and fill colour are passed by reference. The mode is one of the two
        /// enumFloodFillMode values, marshaled as U4.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FloodFillImage")]
        public static extern bool IS3FloodFillImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, ref POINTAPI ptStart, ref COLORREF clrFill,
            [MarshalAs(UnmanagedType.U4)] enumFloodFillMode uFillMode, uint uTolerance, uint uColorBGR);

        /// <summary>
        /// Not marked [Flags]: the two values are alternatives, so exactly one of them is passed.
        /// </summary>
        public enum enumFloodFillMode : uint
        {
            Bounded = 0,
            Contiguous = 1
        }

        /// <summary>
        /// The mask goes to a separate p8BitMask with its own uOutRowStride, so the caller
        /// allocates uHeight rows of that stride.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetColorMatchMaskFromImage")]
        public static extern bool IS3GetColorMatchMaskFromImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uInRowStride, IntPtr p8BitMask, uint uOutRowStride, ref POINTAPI ptCenter,
            ref COLORREF clr, [MarshalAs(UnmanagedType.U4)] enumFloodFillMode uFillMode,
            uint uClrTolerance, uint uColorBGR);
	        // This calls the IS_FloodFillImage code to make a
    	    // mask around pixels that match the given x, y, and clr
	        // using the given fill mode and tolerance.  Pixels in
	        // that mask will be 255; other pixels will be 0.

        [DllImport("_ISource30.dll", EntryPoint = "_IS3PolygonFillImage")]
        public static extern bool IS3PolygonFillImage(IntPtr pImage, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uInRowStride, IntPtr pPoints, uint uNumPoints, IntPtr pOverImage, uint uOverW, uint uOverH,
            uint uOverRowStride, uint uClrSpec, double fOpacity, IntPtr pPal, uint uPalColors,
            [MarshalAs(UnmanagedType.U4)] enumPolygonFillFlags uFlags);
    	    // can be used to draw polygons
	        //
	        // Give array of POINTAPI structures, and number of points.
	        //
	        // You can pass an "over" image - a RGB(A) buffer to sample from.  It
	        // should be same size and format as the destination image.
	        //
	        // You can pass a palette - a 2^bits-per-pixel x 4-byte RGBA array to
	        // use if the destination is 8-bit or less.
	        //
	        // IS_POLYGONFILL_USEOPACITY uses fOpacity to control pixel blending.

        [Flags]
        public enum enumPolygonFillFlags : uint
        {
            /// <summary>
            /// The bit assignments differ from the other flag enums: UseOpacity is 0x1 and OrderBGR
            /// is 0x2 here, but reversed in enumDrawEllipseFlags. Values cannot be carried over
            /// from one enum to another.
            /// </summary>
            None = 0x0,
            UseOpacity = 0x1,
            OrderBGR = 0x2
        }

       /// <summary>
       /// Takes a raw uint uFlags and a uColor value instead of an enum. pPoints is an unmanaged
       /// POINTAPI array of uNumPoints entries.
       /// </summary>
       [DllImport("_ISource30.dll", EntryPoint = "_IS3PolygonFill1Bit")]
        public static extern bool IS3PolygonFill1Bit(IntPtr p1Bit, uint uWidth, uint uHeight,
            uint uRowStride, IntPtr pPoints, uint uNumPoints, uint uColor, uint uFlags);
    	    // can be used to draw polygons
	        //
	        // Give array of POINTAPI structures, and number of points.

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawEllipseOnImage")]
        public static extern bool IS3DrawEllipseOnImage(IntPtr pImage, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uRowStride, uint uColorSpec, ref POINTAPI ptCenter, uint uHorizRadius, uint uVertRadius,
            bool bFill, double fOpacity, IntPtr pPal, uint uPalColors,
            [MarshalAs(UnmanagedType.U4)] enumDrawEllipseFlags uFlags);

        /// <summary>
        /// Here OrderBGR is 0x1 and UseOpacity is 0x2, the reverse of enumPolygonFillFlags. Always
        /// use this type's names rather than numbers.
        /// </summary>
        [Flags]
        public enum enumDrawEllipseFlags : uint
        {
            None = 0x0,
            OrderBGR = 0x1,
            UseOpacity = 0x2
        }

       /// <summary>
       /// bFill crosses as a 4-byte BOOL. The centre point is passed by reference, and the radii
       /// are unsigned.
       /// </summary>
       [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawEllipseOn1Bit")]
        public static extern bool IS3DrawEllipseOn1Bit(IntPtr p1Bit, uint uWidth, uint uHeight,
            uint uRowStride, uint uColor, ref POINTAPI ptCenter, uint uHorizRadius, uint uVertRadius,
            bool bFill, uint uFlags);

        /// <summary>
        /// Both end points go by reference. The flags combine OrderBGR and SmoothLine bits from the
        /// enum below.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawLineOnImage")]
        public static extern bool IS3DrawLineOnImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uColorSpec, ref POINTAPI ptStart, ref POINTAPI ptEnd,
            [MarshalAs(UnmanagedType.U4)] enumDrawLineFlags uFlags);

        /// <summary>
        /// OrderBGR is 0x1, as in enumDrawEllipseFlags and enumFillTranspRECTFlags. SmoothLine
        /// takes the 0x2 bit.
        /// </summary>
        [Flags]
        public enum enumDrawLineFlags : uint
        {
            None = 0x0,
            OrderBGR = 0x1,
            SmoothLine = 0x2
        }

        /// <summary>
        /// The 1-bit line takes a raw uint uFlags and a uColor value, with no bytes-per-pixel
        /// argument.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawLineOn1Bit")]
        public static extern bool IS3DrawLineOn1Bit(IntPtr p1Bit, uint uWidth, uint uHeight,
            uint uRowStride, uint uColor, ref POINTAPI ptStart, ref POINTAPI ptEnd, uint uFlags);

        #endregion

        // ---------------------------------------------------------------
        // color matching

        [DllImport("_ISource30.dll", EntryPoint = "_IS3CountImageColors")]
        public static extern uint IS3CountImageColors(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uFasterMethod);

        /// <summary>
        /// Returns a uint count rather than bool. It has no bytes-per-pixel parameter, while
        /// IS3CountImageColors above takes one.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetFirstNColorsInRGB")]
        public static extern uint IS3GetFirstNColorsInRGB(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uRowStride, uint uColors, IntPtr pPal, uint uColorBGR);

        /// <summary>
        /// Because the array crosses as an IntPtr, a managed uint[256] must be pinned or copied to
        /// unmanaged memory, and the results read back after the call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FindColorsUsedIn8BitImage")]
        public static extern bool IS3FindColorsUsedIn8BitImage(IntPtr p8Bit, uint uWidth, uint uHeight,
            uint uRowStride, IntPtr puColors);
            // puColors is an array - pass as uint[256]

        [DllImport("_ISource30.dll", EntryPoint = "_IS3ColorReplaceImage")]
        public static extern bool IS3ColorReplaceImage(IntPtr pImage, uint uWidth, uint uHeight, uint uBytesPerPixel,
            uint uRowStride, ref COLORREF clrOld, ref COLORREF clrNew,
            uint uTolerance, uint uColorBGR);

        /// <summary>
        /// Takes bits per pixel, not bytes, plus a palette pointer. pImageRect is passed by
        /// reference, so the native side works on the caller's RECT directly.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetBorder")]
        public static extern bool IS3GetBorder(IntPtr pImage, uint uWidth, uint uHeight, uint uBitsPerPixel,
            uint uRowStride, IntPtr pPal, uint uTolerance, uint uColorSpec, ref RECT pImageRect,
            [MarshalAs(UnmanagedType.U4)] enumGetBorderFlags uFlags);

        /// <summary>
        /// SetBorderColor and OrderBGR are separate bits and can be combined, giving 0x3.
        /// </summary>
        [Flags]
        public enum enumGetBorderFlags : uint
        {
            None = 0x0,
            SetBorderColor = 0x1,
            OrderBGR = 0x2
        }

        /// <summary>
        /// Writes a separate mask buffer with its own stride. uOutputLevel and uTolerance are plain
        /// uints, and clrMatch goes by reference.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Create8BitMaskFromColor")]
        public static extern bool IS3Create8BitMaskFromColor(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uInRowStride, IntPtr pMask, uint uOutRowStride,
            ref COLORREF  clrMatch, uint uTolerance, uint uOutputLevel, uint uColorBGR);

        #region Color Adjustment
        // ----------------------------------------------------------------
        // color adjust

        [DllImport("_ISource30.dll", EntryPoint = "_IS3AdjustBrightnessContrast")]
        public static extern bool IS3AdjustBrightnessContrast(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, double fBrightness, double fContrast,
            [MarshalAs(UnmanagedType.U4)]enumAdjustBrightFlags uFlags);
    
        // ranges: brightness -1 to 1; 0 default
        //             contrast    0 to 10; 1 default (negative makes things worse)

        [Flags]
        public enum enumAdjustBrightFlags : uint
        {
            /// <summary>
            /// The bits are independent. The type itself does not stop Use3Point and Use7Point
            /// being set together.
            /// </summary>
            None = 0x0,
            IgnoreAlpha = 0x1,
            Use3Point = 0x2,
            Use7Point = 0x4
        }

        /// <summary>
        /// fSatLevel is a double. The trailing comment gives its expected range.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ModifyImageSaturation")]
        public static extern bool IS3ModifyImageSaturation(IntPtr pImage, uint uWidth,
                  uint uHeight, uint uBytesPerPixel, uint uRowStride, double fSatLevel);
                  // 0 -> 1

        #endregion

        // -------------------------------------------------------------------
        // effects

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DespeckleImage")]
        public static extern bool IS3DespeckleImage(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, [MarshalAs(UnmanagedType.U4)]enumChannelFlags uFlags);


        // ------------------------------------------------------------------------
        // palettization & dither

        [DllImport("_ISource30.dll", EntryPoint = "_IS3QuantizeRGBTo8Bit")]
        public static extern bool IS3QuantizeRGBTo8Bit(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr p8Bit, uint uOutRowStride, uint uColors, IntPtr pPal,
            uint uFSDither, uint uDitherErrorMax, uint uColorBGR);

        /// <summary>
        /// Shares its leading parameters with IS3QuantizeRGBTo8Bit but has no dither arguments.
        /// pPal must hold uColors entries.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBTo8BitBestFit")]
        public static extern bool IS3RGBTo8BitBestFit(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr p8Bit, uint uOutRowStride, uint uColors, IntPtr pPal, uint uColorBGR);

        /// <summary>
        /// Has exactly the same parameter list as IS3QuantizeRGBTo8Bit, so arguments can be passed
        /// to either unchanged.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBTo8BitDithered")]
        public static extern bool IS3RGBTo8BitDithered(IntPtr pRGB, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr p8Bit, uint uOutRowStride, uint uColors, IntPtr pPal,
            uint uFSDither, uint uDitherErrorMax, uint uColorBGR);

        /// <summary>
        /// Fills only pPal with uColors entries; no 8-bit image is written.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Get8BitPaletteFromRGB")]
        public static extern bool IS3Get8BitPaletteFromRGB(IntPtr pImage, uint uWidth, uint uHeight,
            uint uRowStride, uint uColors, IntPtr pPal, uint uColorBGR);

        /// <summary>
        /// bFSDither is a bool here but a uint in the RGB versions; both cross as 4 bytes.
        /// puColorsUsed is an out parameter, so the native side writes the count straight into the
        /// caller's variable.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3QuantizeRGBATo8Bit")]
        public static extern bool IS3QuantizeRGBATo8Bit(IntPtr pRGBA, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr p8Bit, uint uOutRowStride,
            uint uColors, IntPtr pPal, bool bFSDither, out uint puColorsUsed, uint uColorBGRA );

        // -------------------------------------------------------------------
        // sampling

        [DllImport("_ISource30.dll", EntryPoint = "_IS3PolygonWarpImage")]
        public static extern bool IS3PolygonWarpImage
            (IntPtr pInput, uint uInWidth, uint uInHeight,
            uint uInRowStride, IntPtr pOutput, uint uOutWidth, uint uOutHeight,
            uint uOutRowStride, ref POINTAPI in00, ref POINTAPI in10,
            ref POINTAPI in11, ref POINTAPI in01, ref POINTAPI out00, ref POINTAPI out10,
            ref POINTAPI out11, ref POINTAPI out01, uint uBitsPerPixel, IntPtr pPal, uint uPalColors,
            [MarshalAs(UnmanagedType.U4)] enumPolygonWarpFlags uFlags);

        /// <summary>
        /// Fast, Bilinear and Bicubic each take their own bit under [Flags], so the type allows
        /// OR-ing them. None is 0.
        /// </summary>
        [Flags]
        public enum enumPolygonWarpFlags : uint
        {
            None = 0x0,
            Fast = 0x1,
            Bilinear = 0x2,
            Bicubic = 0x4
        }

        /// <summary>
        /// The four corners use the same in00/in10/in11/in01 order as IS3PolygonWarpImage, so the
        /// same POINTAPI values can be checked before a warp.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3QuadrilateralIsConvex")]
        public static extern bool IS3QuadrilateralIsConvex(ref POINTAPI in00,
            ref POINTAPI in10, ref POINTAPI in11, ref POINTAPI in01);

        /// <summary>
        /// pPoints is an unmanaged block of uPoints POINTAPI entries. A managed array must be
        /// pinned or copied before passing it.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3PolygonIsConvex")]
        public static extern bool IS3PolygonIsConvex(IntPtr pPoints, uint uPoints);
            // pPoints is a POINTAPI* [] array

        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetConvexHull")]
        public static extern bool IS3GetConvexHull(IntPtr pInPoints, uint uNumInPoints,
            IntPtr phOutPoints, out uint puNumHullPoints);

        // -------------------------------------------------------------------
        // color matching tools
        //
        // call CreateColorMatcher to get an HISCM

        [DllImport("_ISource30.dll", EntryPoint = "_IS3CreateColorMatcher")]
        public static extern IntPtr IS3CreateColorMatcher(IntPtr pPal, uint uPalColors);
            // pPal is an array of RGBQUAD[uPalColors]

        [DllImport("_ISource30.dll", EntryPoint = "_IS3FindClosestColor")]
        public static extern int IS3FindClosestColor(IntPtr hISCM, byte r, byte g, byte b);

        /// <summary>
        /// Releases the IntPtr handle returned by IS3CreateColorMatcher. Create the handle first,
        /// use it with IS3FindClosestColor, and destroy it once at the end; the handle must not be
        /// used after this call.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyColorMatcher")]
        public static extern bool IS3DestroyColorMatcher(IntPtr hISCM);

        /// <summary>
        /// Both colours are passed by reference, and uTolerance sets how close they must be to
        /// count as a match.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3ColorCompare")]
        public static extern bool IS3ColorCompare(ref COLORREF x, ref COLORREF y, uint uTolerance);

        /// <summary>
        /// Has no row stride parameter, unlike most 8-bit routines. idx1 and idx2 are bytes, which
        /// limits them to 0–255.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SwapPaletteEntriesIn8Bit")]
        public static extern bool IS3SwapPaletteEntriesIn8Bit(IntPtr p8Bit, uint uWidth, uint uHeight,
            IntPtr pPal, byte idx1, byte idx2);

        // --------------------------------------------------------------------
        // motion detection

        [DllImport("_ISource30.dll", EntryPoint = "_IS3FindNormalizedDifference")]
        public static extern bool IS3FindNormalizedDifference(IntPtr p1, IntPtr p2, IntPtr pOutput,
            uint uWidth, uint uHeight, double dMin, double dMax, double dThreshold);
            // output is double*, p1 and p2 are byte*; which is vs. which
            // can be input backwards. You decide which side of threshold is '1'

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DoubleArrayOffset")]
        public static extern bool IS3DoubleArrayOffset(IntPtr pDouble, uint uWidth, uint uHeight, uint uChannels,
            uint uRowStride, IntPtr pAdd, IntPtr pMul, IntPtr pMin, IntPtr pMax);

        // -----------------------------------------------------------------------
        // emboss

        [DllImport("_ISource30.dll", EntryPoint = "_IS3EmbossRGB")]
        public static extern bool IS3EmbossRGB(IntPtr pInBump8, uint uWidth, uint uHeight,
            uint uBumpRowStride, double azimuth, double elevation, uint uWidth45,
            IntPtr pTexture, uint uTextureRowStride, IntPtr pOutRGB, uint uOutRowStride);

        /// <summary>
        /// Extends IS3EmbossRGB with the same leading parameters, plus a mask buffer with its own
        /// stride and a raw uint uFlags.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EmbossRGBEx")]
        public static extern bool IS3EmbossRGBEx(IntPtr pInBump8, uint uWidth, uint uHeight,
            uint uBumpRowStride, double azimuth, double elevation,
            uint uWidth45, IntPtr pTexture, uint uTextureRowStride, IntPtr pOutRGB, uint uOutRowStride,
            IntPtr pMask8, uint uMaskRowStride, uint uFlags);

        // ------------------------------------------------------------------------
        // misc

        [DllImport("_ISource30.dll", EntryPoint = "_IS3ApplyRedEyeFilter")]
        public static extern bool IS3ApplyRedEyeFilter(IntPtr pRGB, uint uWidth, uint uHeight,
            ref RECT rect, uint uSatLevel, uint uColorRange);

        /// <summary>
        /// Both points go by reference. pPal and uNumColors accompany pOutput, and uFlags is a raw
        /// uint.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3PushImage")]
        public static extern bool IS3PushImage(IntPtr pInput, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, IntPtr pOutput, IntPtr pPal, uint uNumColors,
            ref POINTAPI ptFrom, ref POINTAPI ptTo, uint uFlags);

        /// <summary>
        /// Writes into a caller-supplied 8-bit mask of uWidth by uHeight. It has no stride
        /// parameter and takes a double ratio.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3MakeRectFadeMask")]
        public static extern bool IS3MakeRectFadeMask(IntPtr p8BitMask, uint uWidth, uint uHeight,
            double fFadeWidthRatio);

        /// <summary>
        /// bX555 selects the 5-5-5 layout and bSetHighBitIn555 applies only to that layout.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGB24ToRGB16")]
        public static extern bool IS3RGB24ToRGB16(IntPtr pRGB24, uint uWidth, uint uHeight,
            IntPtr pRGB16, bool bX555, bool bSetHighBitIn555);

        #region Deinterlace

        /// <summary>
        /// Method values 0–2 fit in the two low bits of the flags word, so they never overlap the
        /// sub-option values below.
        /// </summary>
        public enum enumDeinterlaceMethod : uint
        {
            Duplicate = 0,
            Interpolate = 1,
            Merge = 2,
        };

        /// <summary>
        /// Both values are multiples of 4, so OR-ing them with a method in the low two bits loses
        /// nothing.
        /// </summary>
        public enum enumDeinterlaceSub_DuplicateOrInterpolate : uint
        {
            RetainEvenLines = 0,
            RetainOddLines = 4
        };

        /// <summary>
        /// All four values are multiples of 4 (0, 4, 8, 12), placing them above the method bits
        /// just like the duplicate/interpolate options.
        /// </summary>
        public enum enumDeinterlaceSub_Merge : uint
        {
            Bilinear = 0,
            Bicubic = 4,
            Lanzcos = 8,
            Hanning = 12,
        };

        /// <summary>
        /// Private raw import: it has the same name as the public wrapper but a different parameter
        /// list. Callers reach it only through that wrapper, which builds uFlags.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Deinterlace")]
        private static extern bool IS3Deinterlace(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, uint uFlags);

        /// <summary>
        /// Packs D_Method into the low bits and adds exactly one sub-option, chosen by the method.
        /// The sub-option argument that does not apply is ignored.
        /// </summary>
        public static bool IS3Deinterlace(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride,
            enumDeinterlaceMethod D_Method,
            enumDeinterlaceSub_DuplicateOrInterpolate D_DupOrInterp,
            enumDeinterlaceSub_Merge D_Merge)
        {
            // Starts with the method value, so the two low bits already hold it before a
            // sub-option is added.
            uint uFlags = (uint)D_Method;

            // Only one of the two sub-option enums is meaningful for a given method, so the switch
            // picks which one to OR in.
            switch (D_Method)
            {
                case enumDeinterlaceMethod.Duplicate:
                case enumDeinterlaceMethod.Interpolate:
                    // For example, Interpolate (1) with RetainOddLines (4) gives uFlags = 1 | 4 =
                    // 5.
                    uFlags |= (uint)D_DupOrInterp;
                    break;
                // Covers Merge and any other value cast to the enum. For example, Merge (2) with
                // Hanning (12) gives 2 | 12 = 14.
                default:
                    uFlags |= (uint)D_Merge;
                    break;
            }

            // Forwards the combined word to the private native overload; the result comes back
            // unchanged.
            return IS3Deinterlace(pImage, uWidth, uHeight, uBytesPerPixel, uRowStride, uFlags);
        }

        /// <summary>
        /// Its EntryPoint has no "3" after the underscore. The flags carry only the
        /// duplicate/interpolate sub-option with no method bits, and results go to the separate
        /// pOut buffer.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_ISDeinterlaceCollapse")]
        public static extern bool ISDeinterlaceCollapse(IntPtr pImage, uint uWidth, uint uHeight,
            uint uBytesPerPixel, uint uRowStride, IntPtr pOut,
            [MarshalAs(UnmanagedType.U4)] enumDeinterlaceSub_DuplicateOrInterpolate uFlags);

        #endregion

        #region RGB-HSL-HSV

        /// <summary>
        /// Writes doubles into pOutD, and only the RGB input has a stride. The caller sizes pOutD
        /// for all pixel components as doubles.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToHSV")]
        public static extern bool IS3RGBToHSV(IntPtr pInRGB, uint uWidth, uint uHeight,
            uint uInRowStride, IntPtr pOutD);

        /// <summary>
        /// The reverse of IS3RGBToHSV. Here the stride belongs to the RGB output, and the double
        /// input has none.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HSVToRGB")]
        public static extern bool IS3HSVToRGB(IntPtr pInDouble, uint uWidth, uint uHeight,
            uint uOutRowStride, IntPtr pOutput);

        /// <summary>
        /// Same layout rules as IS3RGBToHSV: the stride belongs to the RGB input, and the double
        /// output has none.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToHSL")]
        public static extern bool IS3RGBToHSL(IntPtr pInput, uint uWidth, uint uHeight, uint uInRowStride,
            IntPtr pOutD);

        /// <summary>
        /// Same layout rules as IS3HSVToRGB: the stride belongs to the RGB output, and the double
        /// input has none.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HSLToRGB")]
        public static extern bool IS3HSLToRGB(IntPtr pInDouble, uint uWidth, uint uHeight, uint uOutRowStride,
            IntPtr pOutput);

        #endregion

        /// <summary>
        /// pRho is an out double, so the computed angle is written straight into the caller's
        /// variable. The resolution, limit and flags are plain uints.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3FindDeskewAngleOneBit")]
        public static extern bool IS3FindDeskewAngleOneBit(IntPtr p1Bit, uint uWidth, uint uHeight,
             uint uRowStride, out double pRho, uint uResolutionFactor, uint uLimitAngle, uint uFlags);
	        // 'fill-in' algorithms; try to find the angle to get angular lines
	        // to rotate to vertical.  Good for deskewing text.

    }
}
