/*
 * Holds two uint enums of TIFF numbers that can be cast straight to the 32-bit tag and type
 * parameters. enumTIFFTAG_ID names tag numbers, which are sparse rather than contiguous.
 * enumTIFFDataTypes names field types, numbered 1 to 12 with no gaps. The types hold no state and
 * no methods; they only give names to numbers.
 */
using System;

namespace IS3
{
    /// <summary>
    /// TIFF tag numbers and field types, passed as 32-bit values to IS3GetTIFFTag and
    /// IS3AddTIFFOutputTag.
    /// </summary>
    public class TIFFTag
    {
        #region enums
        /// <summary>
        /// The TIFF 6.0 baseline tag numbers.
        /// </summary>
        public enum enumTIFFTAG_ID : uint
        {
            /// <summary>
            /// Values run from 254 upward with gaps (for example 267–269 are absent), so code must
            /// not treat the enum as a dense range or index an array by it.
            /// </summary>
            NewSubfileType = 254,
            SubfileType = 255,
            ImageWidth = 256,
            ImageLength = 257,
            BitsPerSample = 258,
            Compression = 259,
            PhotometricInterpretation = 262,
            Threshholding = 263,
            CellWidth = 264,
            CellLength = 265,
            FillOrder = 266,
            ImageDescription = 270,
            Make = 271,
            Model = 272,
            StripOffsets = 273,
            Orientation = 274,
            SamplesPerPixel = 277,
            RowsPerStrip = 278,
            StripByteCounts = 279,
            MinSampleValue = 280,
            MaxSampleValue = 281,
            XResolution = 282,
            YResolution = 283,
            PlanarConfiguration = 284,
            FreeOffsets = 288,
            FreeByteCounts = 289,
            GrayResponseUnit = 290,
            GrayResponseCurve = 291,
            ResolutionUnit = 296,
            Software = 305,
            DateTime = 306,
            Artist = 315,
            HostComputer = 316,
            ColorMap = 320,
            ExtraSamples = 338,
            /// <summary>
            /// Lies far above the 254–338 block, so any range check over these values has to allow
            /// for it.
            /// </summary>
            Copyright = 33432
        }

        /// <summary>
        /// The twelve TIFF field types.
        /// </summary>
        public enum enumTIFFDataTypes : uint
        {
            /// <summary>
            /// The byte width of a value follows from its type: 1 for BYTE, SBYTE, ASCII and
            /// UNDEFINED, 2 for the SHORTs, 4 for the LONGs and FLOAT, and 8 for DOUBLE.
            /// </summary>
            BYTE = 1,
            ASCII = 2,
            SHORT = 3,
            LONG = 4,
            /// <summary>
            /// RATIONAL and SRATIONAL each hold two 32-bit integers, a numerator followed by a
            /// denominator.
            /// </summary>
            RATIONAL = 5,
            SBYTE = 6,
            UNDEFINED = 7,
            SSHORT = 8,
            SLONG = 9,
            SRATIONAL = 10,
            FLOAT = 11,
            DOUBLE = 12
        }
        #endregion
    }
}
