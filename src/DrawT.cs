/*
 * Declares P/Invoke bindings into _ISource30.dll that take text, a font and a rectangle along with
 * RGB, RGBA, 8-bit or 1-bit pixel buffers, plus a text-size query and a transparency setter. Each
 * call has a form taking a font name and size and a "2" form taking a LOGFONT by ref instead. Four
 * overlapping flag enums share bit positions, and each signature fixes which one it accepts, so a
 * flag absent from that enum needs an explicit cast. Buffer pointer, width, height and row stride
 * are separate arguments that the caller keeps consistent.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace IS3
{
    public class DrawT
    {
        /// <summary>
        /// DT_TOP and DT_LEFT are both 0, so OR-ing them changes nothing, and HasFlag on either is
        /// always true. For example, DT_CENTER | DT_VCENTER | DT_SINGLELINE is 0x25. With two names
        /// for 0, Enum.ToString may print either one.
        /// </summary>
        [Flags]
        public enum enumTextAlignFlags : uint 
        {
            // These duplicate Windows values
            DT_TOP						= 0x0000,
            DT_LEFT						= 0x0000,
            DT_CENTER					= 0x0001,
            DT_RIGHT					= 0x0002,
            DT_VCENTER					= 0x0004,
            DT_BOTTOM					= 0x0008,
            DT_WORDBREAK				= 0x0010,
            DT_SINGLELINE				= 0x0020,
            DT_EXPANDTABS				= 0x0040,
            DT_TABSTOP					= 0x0080,
            DT_NOCLIP					= 0x0100,
            DT_EXTERNALLEADING	        = 0x0200,
            DT_CALCRECT					= 0x0400,
            DT_NOPREFIX					= 0x0800,
            DT_INTERNAL					= 0x1000,
        }

        /// <summary>
        /// This enum has no member at 0x0001, the bit named ColorBGR in the other three text enums.
        /// Shared names carry the same value in all four, so converting through uint keeps their
        /// meaning.
        /// </summary>
        [Flags]
        public enum enumTextFlags : uint 
        {
            None						= 0x0000,
            VerticalInvert			    = 0x0002,
            UnicodeText					= 0x0004,
        }

        /// <summary>
        /// Strings go as null-terminated ANSI copies under default DllImport marshalling.
        /// uRowStride is separate from uWidth so rows may carry padding, and for 3 bytes per pixel
        /// at width 10 it must be at least 30. pTextRect goes by ref, so any change to it comes
        /// back to the caller.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOnRGB")] public static extern bool IS3DrawTextOnRGB(IntPtr pRGB, uint uWidth, uint uHeight, uint uRowStride, string pText, string pFontName, uint uFontPixels, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags2 uFlags, ref COLORREF clrText);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOnRGB2")] public static extern bool IS3DrawTextOnRGB2(IntPtr pRGB, uint uWidth, uint uHeight, uint uRowStride, string pText, ref LOGFONT pLogFont, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags2 uFlags, ref COLORREF clrText);

        /// <summary>
        /// This is the enum taken by the plain and smooth RGB text calls.
        /// </summary>
        [Flags]
        public enum enumTextFlags2 : uint 
        {
            None						= 0x0000,
            ColorBGR					= 0x0001,
            VerticalInvert			    = 0x0002,
            UnicodeText					= 0x0004,
        }
    
        /// <summary>
        /// Takes enumTextFlags4, the only enum with OutputWithAlpha, without MarshalAs. An enum is
        /// marshalled as its uint base either way.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOnRGBA")] public static extern bool IS3DrawTextOnRGBA(IntPtr pRGBA, uint uWidth, uint uHeight, uint uRowStride, string pText, string pFontName, uint uFontPixels, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, enumTextFlags4 uFlags, ref COLORREF clrText);
        /// <summary>
        /// Takes enumTextFlags3, not Flags4, so OutputWithAlpha (0x0010) can only be passed here
        /// through an explicit cast.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOnRGBA2")] public static extern bool IS3DrawTextOnRGBA2(IntPtr pRGBA, uint uWidth, uint uHeight, uint uRowStride, string pText, ref LOGFONT pLogFont, ref RECT textRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags3 uFlags, ref COLORREF clrText);

        /// <summary>
        /// Flags3 and Flags4 differ only by OutputWithAlpha. For example, ColorBGR | OutputToAlpha
        /// is 0x9 in both.
        /// </summary>
        [Flags]
        public enum enumTextFlags3 : uint 
        {
            None						= 0x0000,
            ColorBGR					= 0x0001,
            VerticalInvert			    = 0x0002,
            UnicodeText					= 0x0004,
            OutputToAlpha			    = 0x0008,
        }

        [Flags]
        public enum enumTextFlags4 : uint 
        {
            None						= 0x0000,
            ColorBGR					= 0x0001,
            VerticalInvert			    = 0x0002,
            UnicodeText					= 0x0004,
            OutputToAlpha			    = 0x0008,
            OutputWithAlpha			    = 0x0010,
        }
    
        /// <summary>
        /// uTextColorIndex travels with pPal and uPalColors, and uPalColors is the only count given
        /// for pPal's entries.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOn8Bit")] public static extern bool IS3DrawTextOn8Bit(IntPtr p8Bit, uint width, uint height, uint uRowStride, string drawText, string fontName, uint uFontPixels, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags uFlags, uint uTextColorIndex, IntPtr pPal, uint uPalColors);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOn8Bit2")] public static extern bool IS3DrawTextOn8Bit2(IntPtr p8Bit, uint width, uint height, uint uRowStride, string drawText, ref LOGFONT pLogFont, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags uFlags, uint uTextColorIndex, IntPtr pPal, uint uPalColors);
    
        /// <summary>
        /// The 1-bit form takes a single uint, uTextBit, in place of a colour or palette.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOn1Bit")] public static extern bool IS3DrawTextOn1Bit(IntPtr p1Bit, uint width, uint height, uint uRowStride, string drawText, string fontName, uint uFontPixels, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags uFlags, uint uTextBit);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawTextOn1Bit2")] public static extern bool IS3DrawTextOn1Bit2(IntPtr p1Bit, uint width, uint height, uint uRowStride, string drawText, ref LOGFONT pLogFont, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, enumTextFlags uFlags, uint uTextBit);
    
        /// <summary>
        /// Takes no pixel buffer, only the text, font, rect and flags the draw calls use, and
        /// returns width and height as outputs. pTextRect again goes by ref.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTextLineSize")] public static extern bool IS3GetTextLineSize(string drawText, string fontName, uint fontPixels, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags uFlags, out uint pWidth, out uint pHeight);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTextLineSize2")] public static extern bool IS3GetTextLineSize2(string drawText, ref LOGFONT pLogFont, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags uFlags, out uint pWidth, out uint pHeight);
         
        /// <summary>
        /// uSmoothingFactor sits between the font height and the rect here, and follows the LOGFONT
        /// in the 2 form.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawSmoothTextOnRGB")] public static extern bool IS3DrawSmoothTextOnRGB(IntPtr pRGB, uint uWidth, uint uHeight, uint uRowStride, string pText, string pFontName, uint uFontHeight, uint uSmoothingFactor, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags2 uFlags, ref COLORREF textColor);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3DrawSmoothTextOnRGB2")] public static extern bool IS3DrawSmoothTextOnRGB2(IntPtr pRGB, uint uWidth, uint uHeight, uint uRowStride, string pText, ref LOGFONT pLogFont, uint uSmoothingFactor, ref RECT pTextRect, [MarshalAs(UnmanagedType.U4)] enumTextAlignFlags uDrawFlags, [MarshalAs(UnmanagedType.U4)] enumTextFlags2 uFlags, ref COLORREF clrText);
        /// <summary>
        /// Takes a double and returns nothing. With no buffer or handle argument, whatever it sets
        /// is not carried through the draw calls' own parameters.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetTextTransparency")] public static extern void IS3SetTextTransparency(double fTransparency);
    }
}
