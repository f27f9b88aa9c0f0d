/*
 * Declares _ISource30.dll entry points for reader allocation callbacks, JPEG and PNG metadata,
 * JPEG encoder settings, lossless JPEG transforms, TIFF tags and ICC profiles, plus the enums for
 * their selector and flag arguments. Many calls take no image handle, only values to store or
 * clear. Three managed wrappers adapt values to the raw signatures. Downsample presets become
 * pinned arrays, a transform code and its flags are OR'd into one word, and a PNG key enum is sent
 * as its member name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IS3
{
    public class Util
    {
        #region API Prototypes

        /// <summary>
        /// Takes raw function pointers, such as those from Marshal.GetFunctionPointerForDelegate.
        /// uUserData is passed through as a plain 32-bit value.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetFileReadAllocCallbacks")]
        public static extern void IS3SetFileReadAllocCallbacks(IntPtr pAlloc, IntPtr pReAlloc, IntPtr pFree, uint uUserData);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGInputTextCount")]
        public static extern uint IS3GetJPGInputTextCount();


        /// <summary>
        /// Returns an unmanaged pointer to the text, not a managed string; read it with a
        /// Marshal.PtrToString call. Pair it with IS3GetJPGInputTextCount to walk the entries.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGInputText")]
        public static extern IntPtr IS3GetJPGInputText(uint uIndex);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearJPGInputText")]
        public static extern bool IS3ClearJPGInputText();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGInputMarkerCount")]
        public static extern uint IS3GetJPGInputMarkerCount();


        /// <summary>
        /// Reports only the length and type, with no data pointer, so a buffer can be sized before
        /// calling IS3GetJPGInputMarker.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGInputMarkerInfo")]
        public static extern bool IS3GetJPGInputMarkerInfo(uint uIndex, out uint puDataLen, [MarshalAs(UnmanagedType.U4)] out enumJPGMarkerDataType puDataType);


        /// <summary>
        /// phData comes back as an unmanaged pointer; copy puDataLen bytes out of it with
        /// Marshal.Copy.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGInputMarker")]
        public static extern bool IS3GetJPGInputMarker(uint uIndex, out IntPtr phData, out uint puDataLen, [MarshalAs(UnmanagedType.U4)] out enumJPGMarkerDataType puDataType);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearJPGInputMarkers")]
        public static extern bool IS3ClearJPGInputMarkers();


        /// <summary>
        /// With no CharSet on the DllImport, pText is marshalled as an ANSI string.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AddJPGOutputText")]
        public static extern bool IS3AddJPGOutputText(string pText);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearJPGOutputText")]
        public static extern bool IS3ClearJPGOutputText();


        /// <summary>
        /// pData must point to uDataLen readable bytes during the call, so pin a managed array or
        /// use unmanaged memory.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AddJPGOutputMarker")]
        public static extern bool IS3AddJPGOutputMarker(IntPtr pData, uint uDataLen, [MarshalAs(UnmanagedType.U4)] enumJPGMarkerDataType uDataType);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3CopyJPGInputMetadataToOutputMetadata")]
        public static extern void IS3CopyJPGInputMetadataToOutputMetadata();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearJPGOutputMarkers")]
        public static extern bool IS3ClearJPGOutputMarkers();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetJPGDCT")]
        public static extern void IS3SetJPGDCT([MarshalAs(UnmanagedType.U4)] enumJPG_DCT uDCT);

        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetJPGSmoothingFactor")]
        public static extern void IS3SetJPGSmoothingFactor(uint uSmoothing);


        /// <summary>
        /// Each argument is a pointer to a uint array. The enum overload below builds and pins
        /// these arrays, or passes two null pointers for the default preset.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetJPGDownsampleFactors")]
        public static extern void IS3SetJPGDownsampleFactors(IntPtr uHFactors, IntPtr uVFactors);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetJPGDCTScaleFactors")]
        public static extern void IS3SetJPGDCTScaleFactors(uint uNumerator, uint uDenominator);


        /// <summary>
        /// This is private; callers use the overload below, which merges the transform code and the
        /// flag bits into uFlags.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3JPGTransform")]
        private static extern bool IS3JPGTransform(IntPtr hSource, IntPtr hDest, uint uFlags);

        /// <summary>
        /// Only a single enumJPGTransform code is passed here, with no enumJPGTransformFlags bits.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3CanDoLosslessTransform")]
        public static extern bool IS3CanDoLosslessTransform(IntPtr hSource, [MarshalAs(UnmanagedType.U4)] enumJPGTransform uFlag);


        /// <summary>
        /// pCropRect is passed by ref, so the native side receives a pointer to the RECT. uFlags
        /// carries only flag bits, with no transform code.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3JPGTransformCrop")]
        public static extern bool IS3JPGTransformCrop(IntPtr hSource, IntPtr hDest, ref RECT pCropRect, [MarshalAs(UnmanagedType.U4)] enumJPGTransformFlags uFlags);


        /// <summary>
        /// Both MCU dimensions come back through out parameters; the bool reports whether they were
        /// filled.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetJPGMCUSize")]
        public static extern bool IS3GetJPGMCUSize(IntPtr hSource, out uint pMCUX, out uint pMCUY);


        /// <summary>
        /// uFlag is a bit set, so values such as CopyJPEG_COM | CopyJPEG_Appx can be combined.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3CopyJPGWithNewMarkers")]
        public static extern bool IS3CopyJPGWithNewMarkers(IntPtr hSource, IntPtr hDest, [MarshalAs(UnmanagedType.U4)] enumJPGCopyMarkerFlags uFlag);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3PNGSetScreenGamma")]
        public static extern void IS3PNGSetScreenGamma(double fScreenGamma);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3PNGSetDefBackground")]
        public static extern void IS3PNGSetDefBackground(uint uIndex, uint uRed, uint uGreen, uint uBlue, uint uGray);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3PNGGetLastBackground")]
        public static extern void IS3PNGGetLastBackground(out uint puIndex, out uint puRed, out uint puGreen, out uint puBlue, out uint puGray);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPNGInputTextCount")]
        public static extern uint IS3GetPNGInputTextCount();


        /// <summary>
        /// pKey and pText come back as unmanaged string pointers, and puCompression reports the
        /// compression value stored with that entry.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetPNGInputText")]
        public static extern bool IS3GetPNGInputText(uint uIndex, out IntPtr pKey, out IntPtr pText, out uint puCompression);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearPNGInputText")]
        public static extern bool IS3ClearPNGInputText();


        /// <summary>
        /// This is private. The public overload sends the key as an enum member name and the
        /// compression as 0 or 1.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AddPNGOutputText")]
        private static extern bool IS3AddPNGOutputText(string pText, string pKey, uint uCompress);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearPNGOutputText")]
        public static extern bool IS3ClearPNGOutputText();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3CopyPNGInputMetadataToOutputMetadata")]
        public static extern void IS3CopyPNGInputMetadataToOutputMetadata();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3IsOneBitTIFF")]
        public static extern bool IS3IsOneBitTIFF(IntPtr hSource, uint uFrameIdx);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetTIFFOutputStripSize")]
        public static extern void IS3SetTIFFOutputStripSize(int iSize);


        /// <summary>
        /// pVarData is an object passed by ref; under default interop marshalling an object
        /// parameter crosses as a VARIANT.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTIFFTag")]
        public static extern bool IS3GetTIFFTag(IntPtr hSource, uint uFrameIdx, [MarshalAs(UnmanagedType.U4)]TIFFTag.enumTIFFTAG_ID uTiffTagID, ref object pVarData);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetTIFFNoConvertCMYK")]
        public static extern void IS3SetTIFFNoConvertCMYK(bool bNoConvert);

        /// <summary>
        /// pData is a raw pointer to the block, and uDataCount gives its size.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetTIFFOutputIPTCDataBlock")]
        public static extern void IS3SetTIFFOutputIPTCDataBlock(IntPtr pData, uint uDataCount);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTLAInputTagCount")]
        public static extern uint IS3GetTLAInputTagCount();


        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetTLAInputTag")]
        public static extern bool IS3GetTLAInputTag(uint uIndex, out IntPtr phData, out uint puDataLen);


        /// <summary>
        /// uTIFFFrameIdx selects the frame. phICC returns an unmanaged pointer to puICCLen bytes,
        /// which are copied out with Marshal.Copy.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetICCProfile")]
        public static extern bool IS3GetICCProfile(IntPtr hSource, uint uTIFFFrameIdx, out IntPtr phICC, out uint puICCLen, uint uFlags);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetOutputICCProfile")]
        public static extern bool IS3SetOutputICCProfile(IntPtr pProfile, uint uICCLen, uint uFlags);


        /// <summary>
        /// pVarData uses the same VARIANT marshalling as IS3GetTIFFTag. uTagDataCount and
        /// uTagDataType describe what the VARIANT holds.
        /// </summary>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3AddTIFFOutputTag")]
        public static extern bool IS3AddTIFFOutputTag([MarshalAs(UnmanagedType.U4)] TIFFTag.enumTIFFTAG_ID uTiffTagID, uint uTagDataCount, [MarshalAs(UnmanagedType.U4)] TIFFTag.enumTIFFDataTypes uTagDataType, ref object pVarData);


        [DllImport("_ISource30.dll", EntryPoint = "_IS3ClearTIFFOutputTags")]
        public static extern void IS3ClearTIFFOutputTags();
        #endregion

        #region Export
        /// <summary>
        /// Each value is the JPEG marker byte, 0xE0 plus the APP number; for example, APP13 is 0xE0
        /// + 13 = 0xED.
        /// </summary>
        public enum enumJPGMarkerDataType : uint
        {
            JPEG_Invalid = 0x0      /* Not a JPEG marker */,
            JPEG_APP01 = 0xE1       /* Application marker, type 1 (JPEG/EXIF marker, also used for XMP data) */,
            JPEG_APP02 = 0xE2       /* Application marker, type 2 (can be used to contain ICC color profiles) */,
            JPEG_APP03 = 0xE3       /* Application marker, type 3 */,
            JPEG_APP04 = 0xE4       /* Application marker, type 4 */,
            JPEG_APP05 = 0xE5       /* Application marker, type 5 */,
            JPEG_APP06 = 0xE6       /* Application marker, type 6 */,
            JPEG_APP07 = 0xE7       /* Application marker, type 7 */,
            JPEG_APP08 = 0xE8       /* Application marker, type 8 */,
            JPEG_APP09 = 0xE9       /* Application marker, type 9 */,
            JPEG_APP10 = 0xEA       /* Application marker, type 10 */,
            JPEG_APP11 = 0xEB       /* Application marker, type 11*/,
            JPEG_APP12 = 0xEC       /* Application marker, type 12 */,
            JPEG_APP13 = 0xED       /* Application marker, type 13 (used to contain IPTC/IIM data) */,
            JPEG_APP14 = 0xEE       /* Application marker, type 14 */,
        }

        /// <summary>
        /// A single transform code in the range 0 to 7. The flag enum starts at 0x100, so a code
        /// and flags can share one word without overlapping.
        /// </summary>
        public enum enumJPGTransform : uint
        {
            None = 0x0,
            FlipHorizontal = 0x1,
            FlipVertical = 0x2,
            Transverse_URtoLL = 0x3,
            Transpose_ULtoLR = 0x4,
            Rotate90Right = 0x5,
            Rotate180 = 0x6,
            Rotate90Left = 0x7,
        }

        [Flags]
        public enum enumJPGTransformFlags : uint
        {
            GrayscaleOutput = 0x100,
            NoTrimExtraMCUBlocks = 0x200,
            ProgressiveOutput = 0x400
        }

        /// <summary>
        /// Bit flags; for example, CopyJPEG_COM | CopyJPEG_Appx gives 0x3.
        /// </summary>
        [Flags()]
        public enum enumJPGCopyMarkerFlags : uint
        {
            None = 0x0,
            CopyJPEG_COM = 0x1,
            CopyJPEG_Appx = 0x2,
            NewCmtAfterSOFn = 0x4
        }

        /// <summary>
        /// Only a preset selector; the IS3SetJPGDownsampleFactors overload turns it into factor
        /// arrays, or into null pointers for Default_211.
        /// </summary>
        public enum enumJPGDownsample : uint
        {
            Default_211 = 0x0,
            HiQuality = 0x1,
            LowQuality = 0x2,
        }


        /// <summary>
        /// Forwarded unchanged as a 4-byte value by IS3SetJPGDCT.
        /// </summary>
        public enum enumJPG_DCT : uint
        {
            Default = 0x0,
            JDCT_ISLOW = 0x1,
            JDCT_IFAST = 0x2,
            JDCT_FLOAT = 0x3
        }


        /// <summary>
        /// Member names are significant because IS3AddPNGOutputText sends pKeyTag.ToString().
        /// Renaming CreationTime would change the key text written.
        /// </summary>
        public enum enumPNGTextKeys : uint
        {
            Title = 0x0,
            Author = 0x1,
            Description = 0x2,
            Copyright = 0x3,
            CreationTime = 0x4,
            Software = 0x5,
            Disclaimer = 0x6,
            ContentWarning = 0x7,
            Comment = 0x8
        }


        /// <summary>
        /// Builds two ten-element factor arrays from the preset, pins them and passes their
        /// addresses. HiQuality fills indices 0 to 2 with 1 and LowQuality fills them with 2;
        /// indices 3 to 9 stay 0. Any other value, including Default_211, passes two null pointers
        /// and returns early. The finally block still runs but frees nothing.
        /// </summary>
        public static void IS3SetJPGDownsampleFactors(enumJPGDownsample sample)
        {
            uint[] uHFactors = new uint[10];
            uint[] uVFactors = new uint[10];

            // These start as default handles so the finally block can test IsAllocated even when
            // Alloc was never reached.
            GCHandle gchH = default(GCHandle);
            GCHandle gchV = default(GCHandle);

            try 
            {
                switch (sample)
                {
                    case enumJPGDownsample.HiQuality:
                        //High quality = 1 factor
                        uHFactors[0] = 1;
                        uHFactors[1] = 1;
                        uHFactors[2] = 1;
                        uVFactors[0] = 1;
                        uVFactors[1] = 1;
                        uVFactors[2] = 1;
                        break;
                    case enumJPGDownsample.LowQuality:
                        //Low quality = 2 factor
                        uHFactors[0] = 2;
                        uHFactors[1] = 2;
                        uHFactors[2] = 2;
                        uVFactors[0] = 2;
                        uVFactors[1] = 2;
                        uVFactors[2] = 2;
                        break;
                    default:
                        IS3SetJPGDownsampleFactors(IntPtr.Zero, IntPtr.Zero);
                        return;
                }

                // Pinning stops the garbage collector from moving the arrays while native code
                // holds their raw addresses.
                gchH = GCHandle.Alloc(uHFactors, GCHandleType.Pinned);
                gchV = GCHandle.Alloc(uVFactors, GCHandleType.Pinned);

                // The arrays are unpinned in the finally block as soon as this call returns, so
                // the addresses stay fixed only for the duration of the call.
                IS3SetJPGDownsampleFactors(gchH.AddrOfPinnedObject(), gchV.AddrOfPinnedObject());
            }
            catch { }
            finally
            {
                // Each handle is freed only if allocated, which covers a throw between the two
                // Alloc calls.
                if (gchH.IsAllocated) gchH.Free();
                if (gchV.IsAllocated) gchV.Free();
            }
        }


        /// <summary>
        /// Merges the code and flags into one word; for example, Rotate90Right (0x5) |
        /// ProgressiveOutput (0x400) gives 0x405.
        /// </summary>
        public static bool IS3JPGTransform(IntPtr hSource, IntPtr hDest, enumJPGTransform uTransform, enumJPGTransformFlags uFlags)
        {
            return IS3JPGTransform(hSource, hDest, (uint)uTransform | (uint)uFlags);
        }


        public static bool IS3AddPNGOutputText(string pText, enumPNGTextKeys pKeyTag, bool bCompress)
        {
            // The key text is the member name, for example Comment becomes "Comment".
            string strKey = pKeyTag.ToString();

            // The bool becomes 1 or 0 for the native uCompress argument.
            if (bCompress) return IS3AddPNGOutputText(pText, strKey, 1);
            else return IS3AddPNGOutputText(pText, strKey, 0);
        }
        #endregion
    }
}
