/*
 * Declares P/Invoke bindings into _ISource30.dll, plus the enums some of them return. The out
 * parameters are named for an image's width, height, bit depth, colour type and palette count, and
 * many calls also fill a DPIStruct. There is no managed logic: the caller passes an IntPtr source
 * handle and, for palette calls, an unmanaged buffer, then reads the out parameters. Arguments
 * bind by position, so each parameter list must keep exactly the order of its native export.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace IS3
{
    /// <summary>
    /// Holds only static externs and nested enums, with no instance state, so members are reached
    /// as Dims.Member.
    /// </summary>
    public class Dims
    {
        /// <summary>
        /// The bool result is marshalled as a 4-byte Win32 BOOL, and any nonzero value reads as
        /// true. DPIStruct goes by ref, so C# requires it to be assigned before the call, and any
        /// change the native side makes is copied back.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGDims")] public static extern bool IS3GetJPGDims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, ref DPIStruct pDPIStruct);
    
        /// <summary>
        /// Marked [Flags] so values combine with |, for example Progressive | ArithmeticEncoding is
        /// 0x3. Because NonProgressive is 0, HasFlag(NonProgressive) is true for every value, so
        /// test (flags &amp; Progressive) == 0 instead.
        /// </summary>
        [Flags]
        public enum enumJPGProgressive : uint 
        {
            // defined constants for 'uFlags'
            NonProgressive			    = 0x0000,
            Progressive				    = 0x0001,
            ArithmeticEncoding		    = 0x0002,
        }

        /// <summary>
        /// A uint-based enum can hold numbers with no named member, so a value such as 6 read back
        /// from native code is kept as is, and a switch over it needs a default branch.
        /// </summary>
        public enum enumJPGDimsColorSpace : uint
        {
            // For 'puColorSpace'
            Unknown                     = 0,
            Monochrome	                = 1,
            RGB		                    = 2,
            YUV		                    = 3,
            CMYK                        = 4,
            YCbCrK                      = 5,
        }
    
        /// <summary>
        /// Ex and Ex2 add out parameters only between the bit depth and the DPIStruct, so with
        /// positional binding any new output must stay in that slot.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGDimsEx")] public static extern bool IS3GetJPGDimsEx(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, out enumJPGDimsColorSpace puColorSpace, ref DPIStruct pDPIStruct);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGDimsEx2")] public static extern bool IS3GetJPGDimsEx2(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, out enumJPGDimsColorSpace puColorSpace, out enumJPGProgressive puFlags, ref DPIStruct pDPIStruct);
        /// <summary>
        /// Depth comes back per component here, not per pixel, alongside the colour-type and
        /// interlace enums.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPNGDims")] public static extern bool IS3GetPNGDims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitsPerComponent, out enumPNGColorType puColorType, out enumPNGInterlaceType puInterlaceType, ref DPIStruct pDPIStruct);

        /// <summary>
        /// The numbers 1 and 5 have no member. A cast of either still yields an enum value, for
        /// which Enum.IsDefined returns false.
        /// </summary>
        public enum enumPNGColorType : uint 
        {
            Gray                        = 0,
            RGB                         = 2,
            Colormapped                 = 3,
            GrayAlpha                   = 4,
            RGBA                        = 6,
        }

        public enum enumPNGInterlaceType : uint
        {
            NonInterlaced               = 0,
            InterlacedAdam7             = 1,
        }
    
        /// <summary>
        /// pPal is passed through unchanged, and no length goes with it. The caller must provide
        /// writable unmanaged memory, for example from Marshal.AllocHGlobal, keep it alive for the
        /// call and free it afterwards.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPNGPalette")] public static extern bool IS3GetPNGPalette(IntPtr hSource, out uint pPalColors, IntPtr pPal);
        /// <summary>
        /// This is the only getter that takes an index, placed before its outputs.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTIFFDims")] public static extern bool IS3GetTIFFDims(IntPtr hSource, uint uPageIndex, out uint puWidth, out uint puHeight, out uint puBitDepth, ref DPIStruct pDPIStruct);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetBMPDims")] public static extern bool IS3GetBMPDims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, ref DPIStruct pDPIStruct);

        /// <summary>
        /// This enum is not marked [Flags], although its comment names 'uFlags'. The two units
        /// differ by a factor of 100, so 28 dots per cm equals 2800 dots per m.
        /// </summary>
        public enum enumBMPDPIRef : uint
        { 
            // For 'uFlags'
            DotsPerCM                   = 0x0000,
            DotsPerM                    = 0x0001,
        }

        /// <summary>
        /// The unit enum follows the DPIStruct here, which is the reverse of where the extra
        /// outputs sit in the JPEG getters.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetBMPDimsEx")] public static extern bool IS3GetBMPDimsEx(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, ref DPIStruct pDPIStruct, out enumBMPDPIRef uFlags);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetBMPPalette")] public static extern bool IS3GetBMPPalette(IntPtr hSource, out uint pPalColors, IntPtr pPal);
        /// <summary>
        /// The PCX and TGA getters take no DPIStruct, so they offer no resolution output.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPCXDims")] public static extern bool IS3GetPCXDims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPCXPalette")] public static extern bool IS3GetPCXPalette(IntPtr hSource, out uint pPalColors, IntPtr pPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTGADims")] public static extern bool IS3GetTGADims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTGAPalette")] public static extern bool IS3GetTGAPalette(IntPtr hSource, out uint pPalColors, IntPtr pPal);
        /// <summary>
        /// A null password is marshalled as a null pointer. Any other string is copied as a
        /// null-terminated ANSI string, the default for DllImport without a CharSet.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXDims")] public static extern bool IS3GetPAXDims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, string pPassword);
        /// <summary>
        /// The password comes before the out count here but is last in IS3GetPAXDims, and each
        /// order has to match its own export.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXPalette")] public static extern bool IS3GetPAXPalette(IntPtr hSource, string pPassword, out uint pPalColors, IntPtr pPal);
    
        /// <summary>
        /// The numbers 5 and 6 have no member.
        /// </summary>
        public enum enumPSDColorMode : uint 
        {
            Bitmap						= 0,
            Grayscale					= 1,
            Indexed						= 2,
            RGB							= 3,
            CMYK						= 4,
            MultiChannel				= 7,
            DuoTone						= 8,
            Lab						    = 9,
        }
    
        /// <summary>
        /// MarshalAs U4 reads the mode as a 32-bit unsigned value, the same size as the enum's uint
        /// base. This getter has no bit-depth output.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPSDDims")] public static extern bool IS3GetPSDDims(IntPtr hSource, out uint puWidth, out uint puHeight, [MarshalAs(UnmanagedType.U4)] out enumPSDColorMode puMode, ref DPIStruct pDPIStruct);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPSDPalette")] public static extern bool IS3GetPSDPalette(IntPtr hSource, out uint pPalColors, IntPtr pPal);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTLADims")] public static extern bool IS3GetTLADims(IntPtr hSource, out uint puWidth, out uint puHeight, out uint puBitDepth, string pPassword);
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTLAPalette")] public static extern bool IS3GetTLAPalette(IntPtr hSource, string pPassword, out uint pPalColors, IntPtr pPal);
        /// <summary>
        /// WBMP yields only width and height, with no depth or DPI output.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetWBMPDims")] public static extern bool IS3GetWBMPDims(IntPtr hSource, out uint puWidth, out uint puHeight);
        /// <summary>
        /// Returns a uint count directly rather than a bool with outputs, so there is no separate
        /// success flag.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPCDIndexImageCount")] public static extern uint IS3GetPCDIndexImageCount(IntPtr hSource);
    }
}
