using System;
using System.IO;
using System.Runtime.InteropServices;
using IS3;
using Xunit;

namespace IS3.Tests
{
    /// <summary>
    /// Data/photo.jpg: a 32x16 gradient from cjpeg, then exiftool -Make=Testmaker -Model=TM-1
    /// -ModifyDate="2026:12:01 10:20:30" -ExposureTime=1/250 -ISO=200 -GPSLatitudeRef=N -GPSLatitude=48.5
    /// -IPTC:Caption-Abstract="A test card" -IPTC:Keywords=alpha -IPTC:Keywords=beta; photo-le.jpg the
    /// same with -ExifByteOrder=II.
    /// </summary>
    public class MetadataTests : IDisposable
    {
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

        private static string Lines(params string[] aLines) => String.Join(Environment.NewLine, aLines);

        [Fact]
        public void EXIFStringsByEnumAndByNumber()
        {
            Assert.Equal("Testmaker", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Make, 0));
            Assert.Equal("1/250", EXIF.IS3EXIFGetString(hEXIF, 0x829A, 0));
            Assert.Equal("200", EXIF.IS3EXIFGetString(hEXIF, 0x8827, EXIF.enumEXIFTagSectionFlags.EXIF_IFD));
        }

        [Fact]
        public void EXIFLittleEndian()
        {
            IntPtr hLE = Source.IS3OpenFileSource(DataPath("photo-le.jpg"));
            IntPtr hLEEXIF = EXIF.IS3EXIFInitialize(hLE, 0, EXIF.enumEXIFInitFlags.None);
            Assert.Equal("TM-1", EXIF.IS3EXIFGetString(hLEEXIF, EXIF.enumEXIFCommonTags.Model, 0));
            Assert.Equal("1/250", EXIF.IS3EXIFGetString(hLEEXIF, EXIF.enumEXIFCommonTags.ExposureTime, 0));
            Assert.Equal("200", EXIF.IS3EXIFGetString(hLEEXIF, EXIF.enumEXIFCommonTags.ISOSpeedRating, 0));
            EXIF.IS3EXIFRelease(hLEEXIF);
            Source.IS3CloseSource(hLE);
        }

        [Fact]
        public void EXIFMissingTagAndZeroHandle()
        {
            Assert.Equal("", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Artist, 0));
            Assert.Equal(ISource.enumISErr.IS_ERR_NOEXIFSTRING, ISource.IS3GetLastError());
            Assert.Equal(ISource.enumISErr.IS_ERR_TRIALVERSION, ISource.IS3GetLastError());
            Assert.Equal("", EXIF.IS3EXIFGetString(IntPtr.Zero, EXIF.enumEXIFCommonTags.Make, 0));
        }

        [Fact]
        public void EXIFSectionSearch()
        {
            Assert.Equal("", EXIF.IS3EXIFGetString(hEXIF, EXIF.enumEXIFCommonTags.Make, EXIF.enumEXIFTagSectionFlags.GPS_Data));
            Assert.Equal("N", EXIF.IS3EXIFGetString(hEXIF, 0x0001, EXIF.enumEXIFTagSectionFlags.GPS_Data));
        }

        [Fact]
        public void EXIFTagList()
        {
            string[] aLines = { "Make: Testmaker", "Model: TM-1", "ResolutionX: 1/1", "ResolutionY: 1/1", "ResolutionUnits: 1",
                "DateTime: 2026:12:01 10:20:30", "0x0213: 1", "0x8769: 174", "0x8825: 260" };
            Assert.Equal(Lines(aLines), EXIF.IS3EXIFGetTagList(hEXIF, EXIF.enumEXIFTagListFlags.Main_IFD));
            Assert.Equal(Lines(Array.ConvertAll(aLines, s => s + ";")),
                EXIF.IS3EXIFGetTagList(hEXIF, EXIF.enumEXIFTagListFlags.Main_IFD | EXIF.enumEXIFTagListFlags.BriefOutputStyle));
            Assert.Equal("", EXIF.IS3EXIFGetTagList(hEXIF, EXIF.enumEXIFTagListFlags.MakerNote));
        }

        [Fact]
        public void IPTCTags()
        {
            Assert.Equal("A test card", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Caption, 0));
            Assert.Equal("beta", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Keyword, 1));
            Assert.Equal("", IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.City, 0));
            Assert.Equal(ISource.enumISErr.IS_ERR_NOIPTCTAG, ISource.IS3GetLastError());
        }

        [Fact]
        public void IPTCTagList()
        {
            Assert.StartsWith(Lines("2:25: alpha", "2:25: beta", "2:120: A test card", "2:0: "),
                IPTC.IS3IPTCGetTagList(hIPTC, IPTC.enumIPTCTagTranslate.NoTranslate));
            Assert.StartsWith(Lines("Keyword: alpha", "Keyword: beta", "Caption: A test card", "2:0: "),
                IPTC.IS3IPTCGetTagList(hIPTC, IPTC.enumIPTCTagTranslate.Translate));
        }

        [Fact]
        public void SourceWithoutMetadata()
        {
            IntPtr pBuf = Marshal.AllocHGlobal(4);
            Marshal.Copy(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }, 0, pBuf, 4);
            IntPtr hMem = Source.IS3OpenMemorySource(pBuf, 4);
            Assert.Equal(IntPtr.Zero, EXIF.IS3EXIFInitialize(hMem, 0, EXIF.enumEXIFInitFlags.None));
            Assert.Equal(ISource.enumISErr.IS_ERR_INVALIDEXIF, ISource.IS3GetLastError());
            Assert.Equal(IntPtr.Zero, IPTC.IS3IPTCInitialize(hMem, 0));
            Assert.Equal(ISource.enumISErr.IS_ERR_INVALIDIPTC, ISource.IS3GetLastError());
            Source.IS3CloseSource(hMem);
            Marshal.FreeHGlobal(pBuf);
            Assert.Equal(IntPtr.Zero, Source.IS3OpenFileSource(DataPath("missing.jpg")));
            Assert.Equal(ISource.enumISErr.IS_ERR_FILEOPEN, ISource.IS3GetLastError());
        }
    }
}
