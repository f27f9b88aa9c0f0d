/*
 * Declares P/Invoke bindings into _ISource30.dll that take device contexts, bitmap handles, pixel
 * buffers and DIB pointers as raw IntPtr values, plus one enum-only setter. There is no managed
 * logic: every pointer and handle passes through unchanged. The caller owns each buffer it
 * supplies and each IntPtr a call returns, and nothing here records or releases them. The draw
 * calls come in plain, crop and stretch variants that differ only in parameters inserted at fixed
 * positions.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace IS3
{
    public class Draw
    {
        /// <summary>
        /// Positions are signed int while output sizes are uint, so a negative position compiles
        /// but a negative size needs an explicit cast.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawHBITMAP")] public static extern bool IS3DrawHBITMAP(IntPtr hDC, IntPtr hBmp, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        /// <summary>
        /// Crop variants insert uSrcXStart and uSrcYStart between the position and the output size.
        /// Because these four are adjacent uint arguments, swapping them still compiles, since the
        /// compiler only checks types.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawHBITMAPCropped")] public static extern bool IS3DrawHBITMAPCropped(IntPtr hDC, IntPtr hBmp, int iXPos, int iYPos, uint uSrcXStart, uint uSrcYStart, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        /// <summary>
        /// uWidth and uHeight describe the source buffer and uOutWidth and uOutHeight the drawn
        /// area. The buffer pointer carries no length, so its real size must agree with the width
        /// and height passed.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawRGB")] public static extern bool IS3DrawRGB(IntPtr hDC, IntPtr pRGB, uint uWidth, uint uHeight, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawRGBCrop")] public static extern bool IS3DrawRGBCrop(IntPtr hDC, IntPtr pRGB, uint uWidth, uint uHeight, int iXPos, int iYPos, uint uSrcXStart, uint uSrcYStart, uint uOutWidth, uint uOutHeight, IntPtr hPal);
    
        /// <summary>
        /// Stretch variants take no trailing hPal, unlike the plain and crop draws.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDrawRGB")] public static extern bool IS3StretchDrawRGB(IntPtr hDC, IntPtr pRGB, uint uWidth, uint uHeight, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight);
    
        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDrawRGBCropped")] public static extern bool IS3StretchDrawRGBCropped(IntPtr hDC, IntPtr pRGB, uint uWidth, uint uHeight, int iXPos, int iYPos, uint uSrcXStart, uint uSrcYStart, uint uOutWidth, uint uOutHeight);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawRGBA")] public static extern bool IS3DrawRGBA(IntPtr hDC, IntPtr pRGBA, uint inWidth, uint inHeight, int xPos, int yPos, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        /// <summary>
        /// pPal is a pointer to palette memory, while hPal at the end is a palette handle. Both are
        /// IntPtr, so the types do not stop one being passed in place of the other.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Draw8Bit")] public static extern bool IS3Draw8Bit(IntPtr hDC, IntPtr p8Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Draw8BitCrop")] public static extern bool IS3Draw8BitCrop(IntPtr hDC, IntPtr p8Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uSrcXStart, uint uSrcYStart, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDraw8Bit")] public static extern bool IS3StretchDraw8Bit(IntPtr hDC, IntPtr p8Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDraw8BitCropped")] public static extern bool IS3StretchDraw8BitCropped(IntPtr hDC, IntPtr p8Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uSrcXStart, uint uSrcYStart, uint uOutWidth, uint uOutHeight);
        /// <summary>
        /// In a packed 1-bit row, eight pixels share a byte, so 100 pixels need 13 bytes before any
        /// row padding.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Draw1Bit")] public static extern bool IS3Draw1Bit(IntPtr hDC, IntPtr p1Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight, IntPtr hPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDraw1Bit")] public static extern bool IS3StretchDraw1Bit(IntPtr hDC, IntPtr p1Bit, uint uWidth, uint uHeight, IntPtr pPal, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight);
        /// <summary>
        /// The transparent colour goes by ref even though it acts as an input. It must therefore be
        /// an assigned variable rather than an expression, and any change made to it is copied
        /// back.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTransparentBitmap")] public static extern bool IS3DrawTransparentBitmap(IntPtr hDC, IntPtr hBmp, int iXPos, int iYPos, ref COLORREF clrTransparent);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTransparentRGB")] public static extern bool IS3DrawTransparentRGB(IntPtr hDC, IntPtr pRGB, uint uWidth, uint uHeight, int iXPos, int iYPos, ref COLORREF clrTransparent);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3StretchDrawDIB")] public static extern bool IS3StretchDrawDIB(IntPtr hDC, IntPtr pDIB, int iXPos, int iYPos, uint uOutWidth, uint uOutHeight);
        /// <summary>
        /// pName is marshalled as an ANSI string, and a null string becomes a null pointer.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3LoadResourceBitmap")] public static extern IntPtr IS3LoadResourceBitmap(IntPtr hInstance, string pName, IntPtr hInPalette);
        /// <summary>
        /// pOutBuf has no length argument, so the caller sizes it from the dimensions
        /// IS3GetHBITMAPDimensions returns. At 3 bytes per pixel, a 640×480 image needs 921,600
        /// bytes.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HBITMAPToRGB")] public static extern bool IS3HBITMAPToRGB(IntPtr hBmp, IntPtr hDC, IntPtr hPal, IntPtr pOutBuf);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HBITMAPToRGBA")] public static extern bool IS3HBITMAPToRGBA(IntPtr hBmp, IntPtr hDC, IntPtr hPal, uint uDefAlpha, IntPtr pOutBuf);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetHBITMAPDimensions")] public static extern bool IS3GetHBITMAPDimensions(IntPtr hBmp, out uint puWidth, out uint puHeight);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DCToRGB")] public static extern bool IS3DCToRGB(IntPtr hDC, uint uXStart, uint uYStart, uint uWidth, uint uHeight, IntPtr pOutBuf);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToHBITMAP")] public static extern IntPtr IS3RGBToHBITMAP(IntPtr pRGB, uint uWidth, uint uHeight, IntPtr hPal, IntPtr hDC);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBToHBITMAP")] public static extern IntPtr IS3DIBToHBITMAP(IntPtr pDIB, IntPtr hPal, IntPtr hDC);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3HBITMAPToDIB")] public static extern IntPtr IS3HBITMAPToDIB(IntPtr hBmp, IntPtr hPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBWidth")] public static extern bool IS3DIBWidth(IntPtr pDIB, out uint puWidth);
        /// <summary>
        /// Height comes back signed while width is unsigned. In a Windows BITMAPINFOHEADER a
        /// negative height marks a top-down bitmap, so if this is that header value, -480 means 480
        /// rows.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBHeight")] public static extern bool IS3DIBHeight(IntPtr pDIB, out int piHeight);
        /// <summary>
        /// enumBIH_BitCount is read back as a 32-bit unsigned value.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBBitCount")] public static extern bool IS3DIBBitCount(IntPtr pDIB, [MarshalAs(UnmanagedType.U4)] out enumBIH_BitCount puBitCount);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBPixelStart")] public static extern IntPtr IS3DIBPixelStart(IntPtr pDIB);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetDIBPalette")] public static extern IntPtr IS3GetDIBPalette(IntPtr pDIB, out uint puColorsUsed);
        /// <summary>
        /// Takes only width and bit depth, with no DIB. The standard DIB layout pads rows to 4-byte
        /// multiples, ((width × bits + 31) / 32) × 4, so width 10 at 24 bits is 30 data bytes in a
        /// 32-byte row.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetDIBRowStride")] public static extern uint IS3GetDIBRowStride(uint uWidth, uint uBitDepth);
        /// <summary>
        /// uColors is the only statement of how many entries lie at pPal, since the pointer has no
        /// length.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBQUADToHPALETTE")] public static extern IntPtr IS3RGBQUADToHPALETTE(IntPtr pPal, uint uColors);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBToRGB")] public static extern bool IS3DIBToRGB(IntPtr pDIB, IntPtr pOutBuf);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBToRGBA")] public static extern bool IS3DIBToRGBA(IntPtr pDIB, uint uDefAlpha, IntPtr pOutBuf);
        /// <summary>
        /// Takes the pixel bits, the header and the palette as three separate pointers rather than
        /// one packed DIB.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBPartsToRGB")] public static extern bool IS3DIBPartsToRGB(IntPtr pDIBBits, IntPtr pBMIH, IntPtr pPalette, IntPtr pOutBuf);
    
        /// <summary>
        /// uColorsInPal returns a count for pPal. pPal and pOutBuf are both caller-supplied buffers
        /// without lengths.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DIBToColormapped")] public static extern bool IS3DIBToColormapped(IntPtr pDIB, uint uDesiredBitDepth, out uint uColorsInPal, IntPtr pPal, IntPtr pOutBuf);
    
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBToDIB")] public static extern IntPtr IS3RGBToDIB(IntPtr pRGB, uint uWidth, uint uHeight, IntPtr pOutBuf);
        /// <summary>
        /// Its signature is identical to IS3RGBToDIB, so only the entry point tells them apart, and
        /// passing the other kind of buffer still compiles.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3RGBAToDIB")] public static extern IntPtr IS3RGBAToDIB(IntPtr pRGB, uint uWidth, uint uHeight, IntPtr pOutBuf);
        /// <summary>
        /// Colour count and bits per pixel are separate arguments, so nothing in the types ties,
        /// for example, 16 colours to a depth of 4, and keeping them consistent is up to the
        /// caller.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS38BitToDIB")] public static extern IntPtr IS38BitToDIB(IntPtr p8Bit, uint uWidth, uint uHeight, uint uColors, uint uBPP, IntPtr pPal, IntPtr pOutBuf);
        [DllImport("_ISource30.dll", EntryPoint = "_IS31BitToDIB")] public static extern IntPtr IS31BitToDIB(IntPtr p1Bit, uint uWidthPix, uint uHeight, IntPtr pPal, IntPtr pOutBuf);

        /// <summary>
        /// Values are passed as 32-bit unsigned, and 0 (CreateDIBBitmap) is what an unassigned
        /// field of this type holds.
        /// </summary>
        public enum enumHBITMAPCreateMethod : uint 
        { 
            CreateDIBBitmap				= 0,
            CreateDIBSection			= 1
        }

        /// <summary>
        /// Returns void, so it gives no success signal. It also carries no handle or buffer, so
        /// whatever it selects is not passed through any other call's arguments.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetHBITMAPCreateMethod")] public static extern void IS3SetHBITMAPCreateMethod([MarshalAs(UnmanagedType.U4)] enumHBITMAPCreateMethod HBITMAPCreateMethod);
    }
}
