using System;
using System.Drawing;           // Gdi+
using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// class for Overlay-Functionality, e.g. overlay of images
    /// </summary>
    public class Overlay
    {
        #region enums
        /// <summary>
		/// An enum for overlaying two images using the simple alpha channel.
		/// </summary>
		public enum enumOverlayMethod : uint
		{
			/// <summary>
			/// These members have no explicit values, so they number from 0 in the order written.
			/// That order must match the native method codes, and reordering changes which blend is
			/// applied.
			/// </summary>
			FastBlend,          ///< to use the Win32 AlphaBlend function.
			SlowerBlend,        ///< to use alpha blending on your own. But you have control about the mixing formula. You can e.g. say, Max(B1,T1) or B1+T1 to use your needs. Expect slower performance for this.
			Combine_AND,        ///< Bottom * Top.
			Combine_OR,         ///< 255 - (255-Bottom)*(255-Top).
			/// <summary>
			/// XOR switches formula once the sum exceeds 255. For example, 200 and 100 take the
			/// first branch.
			/// </summary>
			Combine_XOR,        ///< (Bottom+Top-1) > 0xFF ? 2.0* (Bottom + Top)-255: Bottom + Top
			Output_Max,         ///< Max(Bottom,Top)
			Output_Min,         ///< Min(Bottom,Top)
			Output_Sum,         ///< Bottom + Top (but clipped at 255)
			Output_Difference,  ///< ||Bottom - Top
			Top_OverFK,         ///< (Bottom < FK_LutWhite8Bit || Top < FK_LutWhite8Bit) : FK_LutBlack8Bit ? Bottom 
			Top_UnderFK,        ///< (Bottom > FK_LutBlack8Bit || Top > FK_LutBlack8Bit) : FK_LutBlack8Bit ? Bottom 
			Blend_Abs,          ///< Abs(Bottom * (255-Top)/255 + Top * (255-Bottom)/255).
			Blend_Multiply,     ///< Bottom * Top / 255
			/// <summary>
			/// Above the midpoint, 128 and 200 give 128 + 200 - 255 = 73.
			/// </summary>
			Blend_MuliplyFK,    ///< If Max(Bottom,Top) > 0x80 then (Bottom+Top-255) else Bottom * Top / 127*2
			Screen,             ///< Bottom * Top / 255
			/// <summary>
			/// Sums are offset by 0x80 so that a mid-gray top image leaves the bottom unchanged.
			/// For example, 100 + 128 - 128 = 100.
			/// </summary>
			BotPlusTopLessFK,   ///< Bottom + Top - 0x80
			BotLessTopLessFK,   ///< Bottom - Top - 0x80
		};

        /// <summary>
        /// An enum for overlaying two images in IS3.AlphaBlend8BitGray
        /// </summary>
        public enum enumAlphaBlend8BitGrayTags : uint
        {
            /// <summary>
            /// These are bit values: 1 marks an 8bpp bottom image (0 a 1bpp one), 2 a 16bpp one.
            /// </summary>
            Bottom_8bpp = 0x00000001,       ///< if set, bottom image is 8bpp, = 0 1bpp
            Bottom_16bpp = 0x00000002,      ///< if set, bottom image is 16bpp, no matter what bit 1 says.
        };

        /// <summary>
        /// Flags for alpha blending RGB image and grayscale (1bpp/8bpp) mask.
        /// </summary>
        public enum enumAlphaBlendColorFlags : uint
        {
            /// <summary>
            /// These are bit values and can be combined, so 3 means BGR order with alpha kept in a
            /// 32 bpp output.
            /// </summary>
            None = 0,
            BGR_Color = 0x00000001,   ///< RGB only: store values in BGR format.
            RetainAlpha = 0x00000002,  ///< output image is 32 bpp, retains alpha.
        };
        /// <summary>
        /// This enum gives the tags for Overlay1BitTags.
        /// </summary>
        public enum enumOverlay1BitTags : uint
        {
            /// <summary>
            /// The values 1 and 3 share bit 0. This enum has no Flags attribute, so pass exactly
            /// one of the listed values.
            /// </summary>
            NoTransparency = 0,
            UseTransparencyColor0 = 1,        //Bottom 1 =~ Top 0
            UseTransparencyColor1 = 3         //Bottom 0 =~ Top 1
        };

        /// <summary>
        /// FavorSpeed and Colors_BGR are separate bits and can be combined.
        /// </summary>
        [Flags]
        public enum enumOverlayRGBTransFlags : uint
        {
            None = 0,
            FavorSpeed = 0x00000001,
            Colors_BGR = 0x00000002,
        };
        #endregion

        #region structures
        #endregion

        #region DLL import
        /// <summary>
        /// Overlays one image on another.
        /// </summary>
        /// <param name="pBottom"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBytesPerPixel"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pTop"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="fK"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayImage")]
        public static extern bool IS3OverlayImage(IntPtr pBottom, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBytesPerPixel, UInt32 uBottomRowStride, IntPtr pTop, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, double fK, [MarshalAs(UnmanagedType.U4)] enumOverlayMethod uFlags);

        /// <summary>
        /// Overlays an 8 bit bitmap to a 24 or 32 bit bitmap. The color values are taken from the 8bit index to an RGBQUAD array that must be stored in Cor bitmap under FK_LutPalette = NULL!
        /// Transparent colors are taken from the created opacity mask. You can reserve any desired area on the Bottom bitmap. Still you can retrieve the overlayed image
        /// simply extracting it as 24 bit or 32 bit image.
        /// </summary>
        /// <param name="pRGB1"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="p8Bit"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="pPal"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="fOpacity"></param>
        /// <param name="uFavorSpeed"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Overlay8BitToRGB")]
        public static extern bool IS3Overlay8BitToRGB(IntPtr pRGB1, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr p8Bit, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, IntPtr pPal, Int32 iXPos, Int32 iYPos, double fOpacity, UInt32 uFavorSpeed);

        /// <summary>
        /// Same as IS3OverlayImage but requires an 8 bit grayscale mask as Top-Image and an RGB bottom image. 
        /// BGR112/BGR212 and obviously all 16-bit formats are not supported.
        /// </summary>
        /// <param name="pBottomImg"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pTopImg"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="pPalTop"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uBottomIsBGR"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayImage8BitAlphaOnRGB")]
        public static extern bool IS3OverlayImage8BitAlphaOnRGB(IntPtr pBottomImg, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pTopImg, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, IntPtr pPalTop, Int32 iXPos, Int32 iYPos, UInt32 uBottomIsBGR);

        /// <summary>
        /// Does the same as @ref IS3Overlay8BitToRGB but takes a 8 bit pal as second argument. Some filters may use a generated 8 bit pal.
        /// The transparent color can be specified as IS_USE_TRANSPARENCY (UseTransparency = 2).
        /// </summary>
        /// <param name="pImageBottom"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="uBottomPalColors"></param>
        /// <param name="pPalBottom"></param>
        /// <param name="pImageTop"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="pPalTop"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="fOpacity"></param>
        /// <param name="uTransColorIdx"></param>
        /// <param name="uUseTransparency"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Overlay8Bit")]
        public static extern bool IS3Overlay8Bit(IntPtr pImageBottom, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, UInt32 uBottomPalColors, IntPtr pPalBottom, IntPtr pImageTop, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, IntPtr pPalTop, Int32 iXPos, Int32 iYPos, double fOpacity, UInt32 uTransColorIdx, UInt32 uUseTransparency);

        /// <summary>
        /// This function overlays an 8 bit alpha image with the given palette on the bottom image.
        /// </summary>
        /// <param name="pBottomImg"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pTopImg"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uPalColors"></param>
        /// <param name="pPal"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayImage8BitAlpha")]
        public static extern bool IS3OverlayImage8BitAlpha(IntPtr pBottomImg, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pTopImg, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, UInt32 uPalColors, IntPtr pPal);
        
        /// <summary>
        /// This function overlays an image with an 1 bit bitmap mask. Set flag FK_USE_TRANSPARENCY if 
        /// it is OK to use an automatically determined transparency color (index 0 or 1).
        /// </summary>
        /// <param name="pImageBottom"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pImageTop"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Overlay1Bit")]
        public static extern bool IS3Overlay1Bit(IntPtr pImageBottom, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pImageTop, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, [MarshalAs(UnmanagedType.U4)] enumOverlay1BitTags uFlags);
        
        /// <summary>
        /// This function does the same as Overlay1Bit, but uses a mask instead. This way you may overlay color and grayscale
        /// images with a grayscale mask.
        /// </summary>
        /// <param name="pImageBottom"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pImageTop"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="pMask"></param>
        /// <param name="uMaskRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Overlay1BitMasked")]
        public static extern bool IS3Overlay1BitMasked(IntPtr pImageBottom, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pImageTop, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, IntPtr pMask, UInt32 uMaskRowStride, Int32 iXPos, Int32 iYPos, [MarshalAs(UnmanagedType.U4)] enumOverlay1BitTags uFlags);
        
        /// <summary>
        /// This function to overlay an image with a specified tranparent color.
        /// </summary>
        /// <param name="pRGB1"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pRGB2"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="fOpacity"></param>
        /// <param name="clrTrans"></param>
        /// <param name="uTolerance"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayRGBTrans")]
        public static extern bool IS3OverlayRGBTrans(IntPtr pRGB1, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pRGB2, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, double fOpacity, [In] ref COLORREF clrTrans, UInt32 uTolerance, [MarshalAs(UnmanagedType.U4)] enumOverlayRGBTransFlags uFlags);

        /// <summary>
        /// Same as @ref IS3OverlayRGB but top image has an RGBA channel. Supports only 24/32-bit RGB image formats.
        /// </summary>
        /// <param name="pRGBA"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pRGB"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="fOpacity"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayRGBOnRGBA")]
        public static extern bool IS3OverlayRGBOnRGBA(IntPtr pRGBA, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pRGB, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, double fOpacity);
        
        /// <summary>
        /// This function overlays one RGB image (Top) as the whole or part of another image (Bottom) using an Alpha channel described in pAlphaMask. Only 24/32 bit RGB images are supported.
        /// </summary>
        /// <param name="pRGB1"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pRGB2"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="pAlphaMask"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlendRGB")]
        public static extern bool IS3AlphaBlendRGB(IntPtr pRGB1, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pRGB2, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, IntPtr pAlphaMask, Int32 iXPos, Int32 iYPos);

        /// <summary>
        /// Same as AlphaBlendRGB, but top image contains alpha.
        /// </summary>
        /// <param name="pRGB"></param>
        /// <param name="uWidthRGB"></param>
        /// <param name="uHeightRGB"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pRGBA"></param>
        /// <param name="uWidthRGBA"></param>
        /// <param name="uHeightRGBA"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlendRGBA")]
        public static extern bool IS3AlphaBlendRGBA(IntPtr pRGB, UInt32 uWidthRGB, UInt32 uHeightRGB, UInt32 uBottomRowStride, IntPtr pRGBA, UInt32 uWidthRGBA, UInt32 uHeightRGBA, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos);

        /// <summary>
        /// This function overlays one RGB(A) image (Top) as the whole or part of another RGB(A) image.
        /// </summary>
        /// <param name="pRGBA1"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pRGBA2"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlendRGBAToRGBA")]
        public static extern bool IS3AlphaBlendRGBAToRGBA(IntPtr pRGBA1, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pRGBA2, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos);

        /// <summary>
        /// This function overlays one Grayscale image (Top) as the whole or part of another Grayscale image (Bottom) using a grayscale mask (Ratio 0x80 = 50% = 2 images = Same as Black)

        /// Source or destination parameters are set to NULL if 1 bit bitmap
        /// </summary>
        /// <param name="pImage1"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pImage2"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlend8BitGray")]
        public static extern bool IS3AlphaBlend8BitGray(IntPtr pImage1, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pImage2, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, [MarshalAs(UnmanagedType.U4)] enumAlphaBlend8BitGrayTags uFlags);
        
        /// <summary>
        /// This function colors an 8BIT image (for instance a cartoon line-art, where white == transparent and black == line color) which is taken as the "Alpha" channel.
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="uWidth"></param>
        /// <param name="uHeight"></param>
        /// <param name="uBytesPerPixel"></param>
        /// <param name="uRowStride"></param>
        /// <param name="pAlpha"></param>
        /// <param name="uAlphaWidth"></param>
        /// <param name="uAlphaHeight"></param>
        /// <param name="uAlphaRowStride"></param>
        /// <param name="clrBlend"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AlphaBlendColor")]
        public static extern bool IS3AlphaBlendColor(IntPtr pImage, UInt32 uWidth, UInt32 uHeight, UInt32 uBytesPerPixel, UInt32 uRowStride, IntPtr pAlpha, UInt32 uAlphaWidth, UInt32 uAlphaHeight, UInt32 uAlphaRowStride, [In] ref COLORREF clrBlend, Int32 iXPos, Int32 iYPos, [MarshalAs(UnmanagedType.U4)] enumAlphaBlendColorFlags uFlags);

        /// <summary>
        /// Overlays one grayscale image on top of another. The images are always blended 50 percent (Use this only if you don't care for the image quality below object boundaries, i.e. with JPG).
        /// </summary>
        /// <param name="pImageBottom"></param>
        /// <param name="uBottomWidth"></param>
        /// <param name="uBottomHeight"></param>
        /// <param name="uBottomRowStride"></param>
        /// <param name="pTop"></param>
        /// <param name="uTopWidth"></param>
        /// <param name="uTopHeight"></param>
        /// <param name="uTopRowStride"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uComponentsPerPixel"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayImageDouble")]
        public static extern bool IS3OverlayImageDouble(IntPtr pImageBottom, UInt32 uBottomWidth, UInt32 uBottomHeight, UInt32 uBottomRowStride, IntPtr pTop, UInt32 uTopWidth, UInt32 uTopHeight, UInt32 uTopRowStride, Int32 iXPos, Int32 iYPos, UInt32 uComponentsPerPixel, UInt32 uFlags);
        
        /// <summary>
        /// Overlays one image on another.
        /// </summary>
        /// <param name="pDIBBottom"></param>
        /// <param name="pDIBTop"></param>
        /// <param name="iXPos"></param>
        /// <param name="iYPos"></param>
        /// <param name="uUseTopAlpha"></param>
        /// <param name="uFlags2"></param>
        /// <param name="fK"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3OverlayDIBOnDIB")]
        public static extern bool IS3OverlayDIBOnDIB(IntPtr pDIBBottom, IntPtr pDIBTop, Int32 iXPos, Int32 iYPos, UInt32 uUseTopAlpha, UInt32 uFlags2, double fK);
        #endregion
    }
}
