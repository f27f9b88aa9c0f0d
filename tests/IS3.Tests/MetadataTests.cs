/*
 * Reads EXIF and IPTC fields from a known test photo and compares them with the values the summary
 * lists. xUnit builds a new instance for each test. The constructor therefore opens a fresh source
 * with EXIF and IPTC readers on it, and Dispose releases both readers before closing the source.
 * The tests cover lookup by enum and by raw tag number, misses, section-restricted search and full
 * tag-list dumps.
 */
using System;
using System.IO;
using IS3;
using Xunit;

namespace IS3.Tests
{
    /// <summary>
    /// Data/photo.jpg: a 32x16 gradient from cjpeg, then exiftool -Make=Testmaker -Model=TM-1
    /// -ModifyDate="2026:12:01 10:20:30" -ExposureTime=1/250 -ISO=200 -GPSLatitudeRef=N -GPSLatitude=48.5
    /// -IPTC:Caption-Abstract="A test card" -IPTC:Keywords=alpha -IPTC:Keywords=beta.
    /// </summary>
    public class MetadataTests : IDisposable
    {
        /// <summary>
        /// Resolves against the test output folder, not the working directory; WriteTests uses it
        /// to reach the same photo.
        /// </summary>
        internal static string DataPath(string sName) => Path.Combine(AppContext.BaseDirectory, "Data", sName);

        private readonly IntPtr hSource, hEXIF, hIPTC;

        public MetadataTests()
        {
            ISource.IS3Initialize(String.Empty);
            hSource = Source.IS3OpenFileSource(DataPath("photo.jpg"));
            hEXIF = EXIF.IS3EXIFInitialize(hSource, 0, EXIF.enumEXIFInitFlags.None);
            hIPTC = IPTC.IS3IPTCInitialize(hSource, 0);
        }

        public void Dispose()
        {
            EXIF.IS3EXIFRelease(hEXIF);
            IPTC.IS3IPTCRelease(hIPTC);
            Source.IS3CloseSource(hSource);
        }

        /// <summary>
        /// Joins with Environment.NewLine so the expected text matches the library's line breaks on
        /// the current platform.
        /// </summary>
        private static string Lines(params string[] aLines) => String.Join(Environment.NewLine, aLines);

        [Fact]
        public void EXIFStringsByEnumAndByNumber()
        {
            Assert.Equal("Testmaker", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Make, 0));
            // 0x829A is the EXIF ExposureTime tag; the rational 1/250 comes back as the text
            // "1/250".
            Assert.Equal("1/250", EXIF.IS3EXIFGetString(hEXIF, 0x829A, 0));
        }

        [Fact]
        public void EXIFMissingTagAndZeroHandle()
        {
            // A missing tag yields "" rather than null and records IS_ERR_NOEXIFSTRING as the last
            // error.
            Assert.Equal("", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Artist, 0));
            Assert.Equal(ISource.enumISErr.IS_ERR_NOEXIFSTRING, ISource.IS3GetLastError());
            Assert.Equal("", EXIF.IS3EXIFGetString(IntPtr.Zero, EXIF.enumEXIFCommonTags.Make, 0));
        }

        [Fact]
        public void EXIFSectionSearch()
        {
            // Limiting the search to the GPS section hides Make, which sits in the main IFD; tag
            // 0x0001 there is GPSLatitudeRef, giving "N".
            Assert.Equal("", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Make, EXIF.enumEXIFTagSectionFlags.GPS_Data));
            Assert.Equal("N", EXIF.IS3EXIFGetString(hEXIF, 0x0001, EXIF.enumEXIFTagSectionFlags.GPS_Data));
        }

        [Fact]
        public void EXIFTagList()
        {
            // Tags without a name are listed by four-digit hex number; entries follow the order
            // the main IFD stores them.
            string[] aLines = { "Make: Testmaker", "Model: TM-1", "ResolutionX: 1/1", "ResolutionY: 1/1", "ResolutionUnits: 1",
                "DateTime: 2026:12:01 10:20:30", "0x0213: 1", "0x8769: 174", "0x8825: 260" };
            Assert.Equal(Lines(aLines), EXIF.IS3EXIFGetTagList(hEXIF, EXIF.enumEXIFTagListFlags.Main_IFD));
            // Brief style differs only by ending every line with ";".
            Assert.Equal(Lines(Array.ConvertAll(aLines, s => s + ";")),
                EXIF.IS3EXIFGetTagList(hEXIF, EXIF.enumEXIFTagListFlags.Main_IFD | EXIF.enumEXIFTagListFlags.BriefOutputStyle));
        }

        [Fact]
        public void IPTCTags()
        {
            Assert.Equal("A test card", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Caption, 0));
            // Index 1 selects the second repetition of Keyword, so "beta" rather than "alpha".
            Assert.Equal("beta", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Keyword, 1));
            Assert.Equal("", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.City, 0));
        }

        [Fact]
        public void IPTCTagList()
        {
            // Untranslated entries are record:dataset numbers (2:25 keywords, 2:120 caption).
            // StartsWith is used because the list goes on after the "2:0: " entry.
            Assert.StartsWith(Lines("2:25: alpha", "2:25: beta", "2:120: A test card", "2:0: "),
                IPTC.IS3IPTCGetTagList(hIPTC, IPTC.enumIPTCTagTranslate.NoTranslate));
            Assert.StartsWith(Lines("Keyword: alpha", "Keyword: beta", "Caption: A test card", "2:0: "),
                IPTC.IS3IPTCGetTagList(hIPTC, IPTC.enumIPTCTagTranslate.Translate));
        }
    }
}
