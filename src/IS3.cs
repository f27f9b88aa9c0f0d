using System;
using System.Runtime.InteropServices;


namespace IS3
{
    /// <summary>
    /// EXIF support. For general info about EXIF-data see http://www.media.mit.edu/pia/Research/deepview/exif.html
    /// </summary>
    public class EXIF
    {

        #region structures

        #endregion

        #region enums
        /// <summary>
        /// A list of the most common EXIF-tags
        /// </summary>
        public enum enumEXIFCommonTags : uint
        {
            /// <summary>
            /// The values are the EXIF tag numbers passed unchanged as uTag, so each must match the
            /// number the library looks for.
            /// </summary>
            ImageWidth = 0x100,
            ImageHeight = 0x101,
            BitsPerComponent = 0x102,
            Compression = 0x103,
            ImageDescription = 0x10e,
            Make = 0x10f,
            Model = 0x110,
            ResolutionX = 0x11a,
            ResolutionY = 0x11b,
            ResolutionUnits = 0x128,
            Software = 0x131,
            DateTime = 0x132,
            Artist = 0x13B,
            Copyright = 0x8298,
            ExposureTime = 0x829A,
            FNumber = 0x829D,
            ISOSpeedRating = 0x8827,
            ShutterSpeed = 0x9201,
            ApertureValue = 0x9202,
            BrightnessValue = 0x9203,
            ApertureMaxValue = 0x9205,
            SubjectDistance = 0x9206,
            FocalLength = 0x920A,
            WhiteBalance = 0xA403,
            DigitalZoomRatio = 0xA404,
            FocalLengthIn35mmFilm = 0xA405,
            Contrast = 0xA408,
            Saturation = 0xA409,
            Sharpness = 0xA40A,
            SubjectDistanceRange = 0xA40C,
            ImageUniqueID = 0xA420,
            MakeNote = 0x927C
        };

        /// <summary>
        /// This enum describes the flags that can be used as flags parameter ot the @ref IS3EXIFInitialize function.
        /// </summary>
        [Flags]
        public enum enumEXIFInitFlags : uint
        {
            /// <summary>
            /// None reads neither the JPEG thumbnail nor the maker note. The bits can be combined.
            /// </summary>
            None            = 0x00000000,
            ReadJPGThumb    = 0x00000001,
            ReadMakerNote   = 0x00000002
        };
        /// <summary>
        /// This enum describes the flags that can be used as flags parameter ot the @ref IS3EXIFGetTagList function.
        /// </summary>
        [Flags]
        public enum enumEXIFTagListFlags : uint
        {
            /// <summary>
            /// These bits select which sections the tag list dumps, and they can be OR-ed together.
            /// The low six bits match enumEXIFTagSectionFlags.
            /// </summary>
            Main_IFD            = 0x00000001,
            EXIF_IFD            = 0x00000002,
            Interoperability_IFD= 0x00000004,
            IFD_Thumb           = 0x00000008,
            GPS_Data            = 0x00000010,
            MakerNote           = 0x00000020,

            /// <summary>
            /// This is a formatting bit rather than a section, so it is OR-ed in alongside the
            /// section bits.
            /// </summary>
            BriefOutputStyle    = 0x00000100, ///< Data that is dumped in BriefOutpotStyle ends with a semicolon. The advantage is that even for empty lines you can clearly see that a field has been filled with an empty string. Otherwise it can't be told if such a line contains any data or not.
        };

        /// <summary>
        /// Pass zero to search every section, or one bit to search only that section. The first
        /// match found is returned.
        /// </summary>
        [Flags]
        public enum enumEXIFTagSectionFlags : uint
        {
            Main_IFD            = 0x00000001,
            EXIF_IFD            = 0x00000002,
            Interoperability_IFD= 0x00000004,
            IFD_Thumb           = 0x00000008,
            GPS_Data            = 0x00000010,
            MakerNote           = 0x00000020,
            /// <summary>
            /// 0x3F is the OR of the six section bits above, 0x01 through 0x20.
            /// </summary>
            AllSections         = 0x0000003F
        };
        #endregion

        #region DLL imports
        /// <summary>
        /// Initializes the EXIF object. Required only if you want to read EXIF data from an image, not if you just want to display an image.
        /// The EXIF data is extracted from the file when the ISource object was loaded.
        /// </summary>
        /// <param name="hSource"> The source object. Can't be NULL.</param>
        /// <param name="uFrameIdx">The frame index. Must be 0 if there is only 1 frame.</param>
        /// <param name="uFlags">The flags must be one of the enums described in @ref IS3EXIFInitFlags.</param>
        /// <returns>An EXIF handle if successful otherwise NULL. Use GetLastError to determine the error.</returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EXIFInitialize")]
        public static extern IntPtr IS3EXIFInitialize(IntPtr hSource, uint uFrameIdx, enumEXIFInitFlags uFlags);
        /// <summary>
        /// Gets the specified EXIF string. If the tag can't be found, the functions returns FALSE.
        /// If there are more than one tags in several section, then the first tag that was found is returned.
        /// If you want to search a specific section only, then pass the appropriate IFD flag.
        /// </summary>
        /// <param name="hEXIF">If you NULL then the string at phString will be quickly nulled and return FALSE;</param>
        /// <param name="uTag">Tag value.</param>
        /// <param name="uFlags">Use 0 to ignore this and search all sections or you can add one of the Flags described in @ref IS3EXIFTagSectionFlags to specify a section.</param>
        /// <param name="phString">If not found then returns zero, otherwise the address of a memory block with string data (ascii).</param>
        /// <param name="puLen">Length of string data at phString.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EXIFGetString")]
        private static extern bool IS3EXIFGetString(IntPtr hEXIF, uint uTag, enumEXIFTagSectionFlags uFlags, out IntPtr phString, out uint puLen);

        /// <summary>
        /// This function will get a string, which will contain the corresponding tag name and the EXIF information, one per line.
        /// If you want a list of UINT32 entries for ImageWidth and ImageLength you can use the corresponding functions @ref IS3ListUINT32. 
        /// Strings can be retrieved from within a .NET application using @ref IS3EXIFGetString.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <param name="pString">The address of a pointer (out only). The pointer receives an address of a memory buffer with Taglist data. If you specify a NULL pointer, the length is returned in the following parameter.</param>
        /// <param name="puLen">The address of a 32 bit value (out only). It will contain the length of the buffer on return.</param>
        /// <param name="dwFlags">These are flags which define which sections this function should output.</param>
        /// <returns>Please see @ref IS3EXIFGetString description for the return values.</returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EXIFGetTagList")]
        private static extern bool IS3EXIFGetTagList(IntPtr hEXIF, out IntPtr phString, out uint puLen, enumEXIFTagListFlags uFlags);
        /// <summary>
        /// This function extracts the thumbnail image into the specified buffer. It does not need to create a temporary ISource
        /// in order to read the thumbnail image and that's why it's quick.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <param name="phData">If you specify a value unequal zero, and it's also less than the max. image size then it simply writes max. puMaxSize bytes of the decompressed thumbnail image into the specified buffer.
        /// If the number of bytes is to small, it returns FALSE, and GetLastError() will return @ref IS_ERR_BUFTOOSMALL
        /// If you specify zero, then it allocates the memory for you, just use UnmanagedToManagedArray or copy the block into a managebla array first, before the memory is being released
        /// by GDI+ (e.g. after the application has stopped running or the loadexif function was called)</param>
        /// <param name="puDataLen">If you specify 0 then this will be assigned with the required number of bytes. Then you can allocate bytes on your own and call this function again with the new allocated pointer,
        /// if your buffer was too small.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EXIFGetThumbnail")]
        public static extern bool IS3EXIFGetThumbnail(IntPtr hEXIF, ref IntPtr phData, ref uint puDataLen);

        /// <summary>
        /// Releases the EXIF object.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <returns>TRUE if ok, otherwise FALSE. Use GetLastError() to complete error information.</returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3EXIFRelease")]
        public static extern bool IS3EXIFRelease(IntPtr hEXIF);
        #endregion

        #region .NET wrappers
        /// <summary>
        /// this function takes a buffer and converts the buffer into a .NET string. you may need append a trailing \n for your
        /// application to interpret the last struct item correctly.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <param name="uTag">The u tag.</param>
        /// <param name="uFlags">The u flags.</param>
        /// <returns></returns>
        public static string IS3EXIFGetString(IntPtr hEXIF, uint uTag, enumEXIFTagSectionFlags uFlags)
        {
            // Start at zero so the finally block frees nothing when the early return or a failed
            // call leaves the pointer unset.
            IntPtr pBuffer = IntPtr.Zero;
            UInt32 uSize = 0;
            try
            {
                // A null handle yields an empty string without calling into the library, so
                // callers need not test the handle first.
                if (hEXIF == IntPtr.Zero) return String.Empty;
                // The native call reports a missing tag by returning false, and that becomes an
                // empty string rather than an exception.
                if (IS3EXIFGetString(hEXIF, uTag, uFlags, out pBuffer, out uSize))
                {
                    // With a positive length only that many bytes are read, so a buffer without a
                    // terminator is still cut off correctly. With a zero length the text is read
                    // up to its terminator instead.
                    if (pBuffer != IntPtr.Zero && uSize > 0)
                        return Marshal.PtrToStringAnsi(pBuffer, (int)uSize).Trim().Replace("\n", Environment.NewLine);
                    else if (pBuffer != IntPtr.Zero)
                        return Marshal.PtrToStringAnsi(pBuffer).Trim().Replace("\n", Environment.NewLine);
                    else
                        return String.Empty;
                }
                else
                    return String.Empty;
            }
            catch
            {
                // Any marshaling failure also becomes an empty string. Callers cannot tell a
                // failure from a missing tag except through IS3GetLastError.
                return String.Empty;
            }
            finally
            {
                // The free has its own try so an exception while freeing never replaces the value
                // already being returned.
                try
                {
                    // The buffer is released with FreeHGlobal, so it must come from a block that
                    // the library allocated with a matching global allocator. Freeing it another
                    // way, or twice, corrupts the heap.
                    if (pBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(pBuffer);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Overload of @ref IS3EXIFGetString using an enumEXIFCommonTags tag value.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <param name="uTag">The u tag.</param>
        /// <param name="uFlags">The u flags.</param>
        /// <returns></returns>
        public static string IS3EXIFGetString(IntPtr hEXIF, enumEXIFCommonTags uTag, enumEXIFTagSectionFlags uFlags)
        {
            // The enum is only a named tag number, so the cast passes the same value the uint
            // overload would receive.
            return IS3EXIFGetString(hEXIF, (uint)uTag, uFlags);
        }

        /// <summary>
        /// Gets the list of tags of the sections given in uFlags as one string, or an empty string if none was found.
        /// </summary>
        /// <param name="hEXIF">The EXIF.</param>
        /// <param name="uFlags">The u flags.</param>
        /// <returns></returns>
        public static string IS3EXIFGetTagList(IntPtr hEXIF, enumEXIFTagListFlags uFlags)
        {
            // Same ownership rule as the single-tag read: the pointer starts at zero and is freed
            // in finally only when the library filled it.
            IntPtr pBuffer = IntPtr.Zero;
            UInt32 uSize = 0;
            try
            {
                // A null handle returns an empty string before any native call.
                if (hEXIF == IntPtr.Zero) return String.Empty;
                // The section flags choose which IFDs are dumped. BriefOutputStyle ends every line
                // with a semicolon, so an empty field can be told apart from a missing one.
                if (IS3EXIFGetTagList(hEXIF, out pBuffer, out uSize, uFlags))
                {
                    // Each line break is turned into Environment.NewLine, so "a\nb" comes back as
                    // "a\r\nb" on Windows. Trim drops leading and trailing white space, including
                    // the last line break.
                    if (pBuffer != IntPtr.Zero && uSize > 0)
                        return Marshal.PtrToStringAnsi(pBuffer, (int)uSize).Trim().Replace("\n", Environment.NewLine);
                    else if (pBuffer != IntPtr.Zero)
                        return Marshal.PtrToStringAnsi(pBuffer).Trim().Replace("\n", Environment.NewLine);
                    else
                        return String.Empty;
                }
                else
                    return String.Empty;
            }
            catch
            {
                // Errors are folded into an empty string, as in the single-tag wrapper.
                return String.Empty;
            }
            finally
            {
                // Freeing is guarded so a failure here cannot mask the returned result.
                try
                {
                    if (pBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(pBuffer);
                }
                catch
                {
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Class for handling with IPTC
    /// </summary>
    public class IPTC
    {
        /// <summary>
        /// In general the IPTC tag numbers are split into parts of max. 64 records. The values are the same numbers as in the IPTC photo metadata documentation.
        /// </summary>
        public enum enumCommonIPTCTags : uint
        {
            /// <summary>
            /// These are IPTC dataset numbers within record 2. They are passed as uTagID together
            /// with the fixed section 2.
            /// </summary>
            OriginObjectName = 5,
            CategorySingles = 20,
            Keyword = 25,
            SpecialInstructions = 40,
            DateYYYYMMDD = 55,
            ByLine = 80,
            ByLineTitle = 85,
            City = 90,
            StateProvince = 95,
            Country = 101,
            OriginalTransmission = 103,
            CaptionHeadline = 105,
            Credit = 110,
            Source = 115,
            Copyright = 116,
            Caption = 120,
            CaptionWriter = 122
        }

        /// <summary>
        /// An enum that is used in function IS3IPTCGetTagList.
        /// </summary>
        public enum enumIPTCTagTranslate : uint
        {
            /// <summary>
            /// The library reads these exact values. Translate is bit 0x100, so it must not collide
            /// with other flag bits.
            /// </summary>
            NoTranslate = 0,     //DO NOT CHANGE THIS, USED WITHIN C++ ALSO!!!
            Translate = 0x00000100,     //DO NOT CHANGE THIS, USED WITHIN C++ ALSO!!!
        }

        #region DLL Import
        /// <summary>
        /// Returns a struct, which once it has been destroyed IS NOT available anymore.
        /// </summary>
        /// <param name="hSrc"></param>
        /// <param name="uFrameIdx"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCInitialize")]
        private static extern IntPtr IS3IPTCInitialize(IntPtr hSrc, uint uFrameIdx, uint uFlags);

        /// <summary>
        /// Same as @ref IS3IPTCGetTag but uses string parameters and combines the output into one string.
        /// </summary>
        /// <param name="hIPTC"></param>
        /// <param name="uSection"></param>
        /// <param name="uTagID"></param>
        /// <param name="uIndex"></param>
        /// <param name="phData"></param>
        /// <param name="puLen"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCGetTag")]
        private static extern bool IS3IPTCGetTag(IntPtr hIPTC, uint uSection, uint uTagID, uint uIndex, out IntPtr phData, out uint puLen);

        /// <summary>
        /// This function allocates a new string (if your buffer is null) containing currently defined tags (like the dialog in Photoshop PSD, for instance:
        /// It finds all available tags and outputs them in one string. You pass some flags to the function which determine if the tags should be translated to common definitions or not.
        /// </summary>
        /// <param name="hIPTC">The IPTC.</param>
        /// <param name="phString">Address of a pointer.</param>
        /// <param name="puLen">The length of the returned pointer/buffer.</param>
        /// <param name="uFlags">The flags.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCGetTagList")]
        private static extern bool IS3IPTCGetTagList(IntPtr hIPTC, out IntPtr phString, out uint puLen, enumIPTCTagTranslate uFlags);
        #endregion

        #region Original DLL imports

        /// <summary>
        /// Releases an IPTC object.
        /// </summary>
        /// <param name="hIPTC">The IPTC.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCRelease")]
        public static extern bool IS3IPTCRelease(IntPtr hIPTC);

        /// <summary>
        /// Creates a new IPTC Write object.
        /// </summary>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCWriteInit")]
        public static extern IntPtr IS3IPTCWriteInit();
        /// <summary>
        /// Adds the string.
        /// </summary>
        /// <param name="hIPTC">The IPTC.</param>
        /// <param name="uSection">The u section.</param>
        /// <param name="uID">The u ID.</param>
        /// <param name="pText">The text to add.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCWriteAddString")]
        public static extern bool IS3IPTCWriteAddString(IntPtr hIPTC, uint uSection, uint uID, String pText);
        /// <summary>
        /// Export the new IPTC data from the handle.
        /// </summary>
        /// <param name="hIPTC">The IPTC.</param>
        /// <param name="phOut">The ph out.</param>
        /// <param name="puSize">Size of the.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCExport")]
        public static extern bool IS3IPTCExport(IntPtr hIPTC, out IntPtr phOut, out uint puSize);
        /// <summary>
        /// Destroys the IPTC write handle.
        /// </summary>
        /// <param name="hIPTC">The IPTC.</param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3IPTCWriteDestroy")]
        public static extern bool IS3IPTCWriteDestroy(IntPtr hIPTC);
        #endregion

        #region ".NET wrappers"
        /// <summary>
        /// Returns a struct, which once it has been destroyed IS NOT available anymore.
        /// </summary>
        /// <param name="hSrc"></param>
        /// <param name="uFrameIdx"></param>
        /// <returns></returns>
        public static IntPtr IS3IPTCInitialize(IntPtr hSrc, uint uFrameIdx)
        {
            // The native flags argument is always passed as zero here.
            return IS3IPTCInitialize(hSrc, uFrameIdx, 0);
        }

        /// <summary>
        /// Same as @ref IS3IPTCGetTag but uses string parameters and combines the output into one string.
        /// </summary>
        /// <param name="hIPTC"></param>
        /// <param name="uTagID"></param>
        /// <param name="uIndex"></param>
        /// <returns>The IPTC data that was found, or an empty string.</returns>
        public static string IS3IPTCGetTag(IntPtr hIPTC, uint uTagID, uint uIndex)
        {
            // Only record 2 is read, the application record, which holds captions and keywords.
            // Tags from other records cannot be read through this overload.
            uint uSection = 2;//2:2 is literal as documented.

            // This pointer is freed in finally only when the library returned one, so a failed
            // call frees nothing.
            IntPtr pBuffer = IntPtr.Zero;   //this will contain the string data that will be captured, by IS3.
            uint nBufferSize = 0;          //default value zero for a proper IS error message.

            try
            {
                //Return the no data, if the data wasn't found.
                if (!IS3IPTCGetTag(hIPTC, uSection, uTagID, uIndex, out pBuffer, out nBufferSize)) return String.Empty;

                //check if the buffer size, was a good number, and it's not null so it contains some data.
                if (pBuffer != IntPtr.Zero && nBufferSize > 0)
                    return Marshal.PtrToStringAnsi(pBuffer, (int)nBufferSize).Trim().Replace("\n", Environment.NewLine);
                else if (pBuffer != IntPtr.Zero)
                    return Marshal.PtrToStringAnsi(pBuffer).Trim().Replace("\n", Environment.NewLine);
                else
                    return String.Empty;
            }
            catch
            {
                // Marshaling errors return an empty string, the same as a missing tag.
                return string.Empty;
            }
            finally
            {
                try
                {
                    // FreeHGlobal assumes the library allocated the block with a compatible global
                    // allocator.
                    if (pBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(pBuffer);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns all the tags that the caller may specify in the @a uFlags parameter.
        /// @param [in] hIPTC The handle to the IPTC object.
        /// @param [in] uFlags The flags must be one of the values defined in IS3IPTCTagTranslate.
        /// </summary>
        /// <param name="hIPTC"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        public static string IS3IPTCGetTagList(IntPtr hIPTC, enumIPTCTagTranslate uFlags)
        {
            // Same buffer ownership as IS3IPTCGetTag: the wrapper frees what the library
            // allocated.
            IntPtr pBuffer = IntPtr.Zero;   //this will contain the string data that will be captured, by IS3.
            uint nBufferSize = 0;          //default value zero for a proper IS error message.

            try
            {
                // The flag decides whether tags are listed by their common names or left
                // untranslated.
                if (!IS3IPTCGetTagList(hIPTC, out pBuffer, out nBufferSize, uFlags)) return string.Empty;

                // A zero length falls back to reading up to the terminator. A null pointer yields
                // an empty string.
                if (pBuffer != IntPtr.Zero && nBufferSize > 0)
                    return Marshal.PtrToStringAnsi(pBuffer, (int)nBufferSize).Trim().Replace("\n", Environment.NewLine);
                else if (pBuffer != IntPtr.Zero)
                    return Marshal.PtrToStringAnsi(pBuffer).Trim().Replace("\n", Environment.NewLine);
                else
                    return string.Empty;
            }
            catch
            {
                // Failures return an empty string. IS3GetLastError gives the cause.
                return string.Empty;
            }
            finally
            {
                // Errors while freeing are swallowed so that the return value is kept.
                try
                {
                    if (pBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(pBuffer);
                }
                catch
                {
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Handling ISource stuff
    /// </summary>
	public class ISource
	{
        #region structures

        /// <summary>
        /// Prototype of a callback function. @a uCurRow and @a uTotalRows are the current row number and total number of rows,
        /// respectively, i.e. the progress, while @ user parameter @a uUserData is used for user context information. Win32 PostMessage is a good choice here.
        /// </summary>
        /// <param name="uCurRow"></param>
        /// <param name="uTotalRows"></param>
        /// <param name="uUserData"></param>
        /// <returns></returns>
        public delegate bool ISCallback(UInt32 uCurRow, UInt32 uTotalRows, UInt32 uUserData);

        #endregion

        #region enums
        /// <summary>
        /// This enum holds all ISource error codes. 
        /// The order of the items below is equal to the numbering in the C++ dll, so you should not modify it!
        /// \ingroup gFunction
        /// </summary>

        public enum enumISErr : int
        {
            /// <summary>
            /// The numbers must match the native codes in order. Inserting or removing a member
            /// shifts every later value, so the reserved and obsolete entries stay in place. A
            /// trial build reports -1 where the full build reports OK.
            /// </summary>
            IS_ERR_TRIALVERSION = -1,                ///< FOR TRIAL VERSIONS ONLY, IS IS_ERR_OK
            IS_ERR_OK = 0,                   ///< Function returned successfully.
            /// <summary>
            /// From here on the values count up from 1 without gaps, so this one is 1 and
            /// IS_ERR_FILEOPEN is 2.
            /// </summary>
            IS_ERR_MEM,                      ///< Not enough memory.
            IS_ERR_FILEOPEN,                 ///< File not found or cannot open file.
            IS_ERR_FILEREAD,                 ///< File read error.
            IS_ERR_FILEWRITE,                ///< File write error.
            IS_ERR_BADPARAM,                 ///< Invalid parameter.
            IS_ERR_INVALIDBMP,               ///< Invalid BMP file.
            IS_ERR_BMPRLE,                   ///< RLE compressed BMP.
            IS_ERR_RESERVED1,					///< Unused code (NO LONGER USED)
            IS_ERR_INVALIDJPG,               ///< Invalid JPEG file.
            IS_ERR_DC,                       ///< No valid DC available for DIB creation.
            IS_ERR_DIB,                      ///< Couldn't convert image to DIB.
            IS_ERR_RESERVED2,					///< Unused code (NO LONGER USED)
            IS_ERR_NORESOURCE,               ///< Couldn't load resource.
            IS_ERR_CALLBACKCANCEL,           ///< Cancel flag was set in callback function.
            IS_ERR_INVALIDPNG,               ///< Invalid PNG file.
            IS_ERR_PNGCREATE,                ///< Internal PNG library error while loading file.
            IS_ERR_INTERNAL,                 ///< Internal error.
            IS_ERR_FONT,                     ///< Error when generating font bitmap.
            IS_ERR_INTTIFF,                  ///< Internal TIFF library error while loading file.
            IS_ERR_INVALIDTIFF,              ///< Invalid TIFF file.
            IS_ERR_NOTIFFLZW,                ///< TIFF LZW compression not supported.
            IS_ERR_INVALIDPCX,               ///< Invalid PCX file.
            IS_ERR_CREATEBMP,                ///< Couldn't create bitmap. (NO LONGER USED)
            IS_ERR_NOLINES,                  ///< No lines from polygon could be generated.
            IS_ERR_GETDIB,                   ///< Internal error: Couldn't create DIB (GetDIBits failed).
            IS_ERR_NODEVOP,                  ///< Device-dependent options could not be used with this function.
            IS_ERR_INVALIDWMF,               ///< Invalid WMF file.
            IS_ERR_DEPTHMISMATCH,            ///< The bit depth of filter and image must be equal for this operation.
            IS_ERR_BITBLT,                   ///< error while transforming image.
            /// <summary>
            /// IS3EXIFGetThumbnail reports this code when the caller's buffer is smaller than the
            /// decompressed thumbnail.
            /// </summary>
            IS_ERR_BUFTOOSMALL,              ///< output buffer too small.
            IS_ERR_TOOMANYCOLORS,            ///< only 255 colors allowed in 8 bpp mode (256th color is needed for transparent color).
            IS_ERR_INVALIDTGA,               ///< invalid TGA file.
            IS_ERR_NOTGATHUMBNAIL,           ///< no Targa thumbnail available.
            IS_ERR_RESERVED3,					///< Unused code (NO LONGER USED)
            IS_ERR_CREATEDIB,                ///< error while creating DIB.
            IS_ERR_NOLZW,                    ///< LZW compression not supported.
            IS_ERR_SELECTOBJ,                ///< internal error: couldn't select object in DC.
            IS_ERR_BADMANAGER,               ///< Creating image manager failed. You must use the managed .NET or ASP.NET source object.
            IS_ERR_OBSOLETE,                 ///< No longer used or obsolete.
            IS_ERR_CREATEDIBSECTION,         ///< error while creating DIBSECTION.
            IS_ERR_SETWINMETAFILEBITS,       ///< error while reading WMF clipboard format.
            IS_ERR_GETWINMETAFILEBITS,       ///< error while writing WMF clipboard format.
            IS_ERR_PAXPWD,                   ///< incorrect/no password.
            IS_ERR_INVALIDPAX,               ///< invalid PAX file.
            IS_ERR_NOSUPPORT,                ///< format/token not supported.
            IS_ERR_INVALIDPSD,               ///< invalid PSD file (corrupt).
            IS_ERR_PSDNOTSUPPORTED,          ///< invalid PSD file (ImageSource doesn't support mode).
            IS_ERR_DECRYPT,                  ///< error while decrypting.
            IS_ERR_ENCRYPT,                  ///< error while encrypting.
            IS_ERR_COMPRESSION,              ///< error while compressing (internal).
            IS_ERR_DECOMPRESSION,            ///< error while decompressing (internal).
            IS_ERR_INVALIDTLA,               ///< invalid TLA file (corrupted).
            IS_ERR_INVALIDWBMP,              ///< invalid WBMP file.
            IS_ERR_NOTIFFTAG,                ///< no tag or no correct tag of this type found.
            IS_ERR_NOLOCALSTORAGE,           ///< local image storage not supported (e.g. when using delayed scaling).
            IS_ERR_INVALIDEXIF,              ///< invalid EXIF TIFF data.
            IS_ERR_NOEXIFSTRING,             ///< no EXIF string found.
            IS_ERR_INVALIDIPTC,              ///< invalid IPTC/NAA data.
            IS_ERR_NOIPTCTAG,                ///< no such IPTC tag found.
            IS_ERR_PNGINTERLACED,            ///< Interlaced PNGs are NOT supported.
            IS_ERR_NONCONVEXPOLY,            ///< polygon is non-convex
            IS_ERR_NOXFORMMAP,               ///< failed to create new Transform Map block.
            IS_ERR_INVALIDPCD,               ///< Invalid Photo-CD file or unsupported type.
            IS_ERR_PCDINDEX,                 ///< File not found within Photo-CD image.
            IS_ERR_NOEXIFTHUMBNAIL,          ///< No valid EXIF TIFF thumbnail available in file.
            IS_ERR_NOPNGCHUNK                ///< Do not use PNG chunk functions.
        };
        #endregion

        #region DLL Import
        /// <summary>
        /// Gets the library version string and some legal information. The call takes virtually no time and is still quick.
        /// </summary>
        /// <param name="pVers">A string in the form of %major.%minor.%build where %build==SVN revision number.</param>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetLibVersion")]
        public static extern void IS3GetLibVersion(out string pVers);

        /// <summary>
        /// Retrieves the error code for the last error which occurred in a function since starting your program or since the last call to this function.
        /// </summary>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetLastError")]
        [return: MarshalAs(UnmanagedType.U4)]
        public static extern enumISErr IS3GetLastError();

        /// <summary>
        /// Initializes the image source object. \warning Do NOT try to reference an external library, such as MFC42 (e.g. call MFCDLL::AfxWin32Init from MFC42) from IS, or vice versa!
        /// </summary>
        /// <param name="pKey">Serial key.</param>
        /// \ingroup gFunction
        [DllImport("_ISource30.dll", EntryPoint = "_IS3Initialize")]
        public static extern void IS3Initialize(string pKey);
        /// <summary>
        /// Registers an optional callback function.
        /// </summary>
        /// <param name="pCallback">A pointer to a ISCallback function or NULL</param>
        /// <param name="uUserData">uint sized user data.</param>
        /// \ingroup gFunction
        [DllImport("_ISource30.dll", EntryPoint = "_IS3SetCallback")]
        public static extern void IS3SetCallback([MarshalAs(UnmanagedType.FunctionPtr)]ISCallback pCallback, UInt32 uUserData);

        /// <summary>
        /// Gets the currently defined callback function and user data.
        /// </summary>
        /// <param name="puUserData">A pointer to a uint to get user data or NULL if ISCallback.</param>
        /// <returns>return A pointer to an ISCallback function or NULL</returns>
        /// \ingroup gFunction
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetCallback")]
        [return: MarshalAs(UnmanagedType.FunctionPtr)]
        public static extern ISCallback IS3GetCallback(out UInt32 puUserData);

        /// <summary>
        /// Gets a module handle if compiled with external hook required options.
        /// </summary>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("_ISource30.dll", EntryPoint = "_IS3GetExtHook")]
        public static extern IntPtr IS3GetExtHook(UInt32 uFlags);
        #endregion
    }
}
