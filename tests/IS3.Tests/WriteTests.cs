/*
 * Writes JPEG and PNG images into memory and checks the bytes with small parsers for JPEG SOF
 * segments and PNG chunks. WriteToMemory pins a 64 KiB buffer, runs the write, checks its result
 * against the byte count the close reports and trims the buffer to that count. The JPEG tests
 * cover the global chroma-downsample setting and lossless transforms, including a failure on
 * non-JPEG input. The PNG tests cover text chunks queued globally and palette output. Global
 * settings are restored or cleared in finally blocks so later tests see the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using IS3;
using Xunit;

namespace IS3.Tests
{
    public class WriteTests
    {
        /// <summary>
        /// Runs a write into a memory destination and returns the bytes that IS3CloseDest reports;
        /// the write returns their count, or 1 for success where bReturnsCount is false.
        /// </summary>
        private static byte[] WriteToMemory(Func<IntPtr, uint> fnWrite, bool bReturnsCount = true)
        {
            // 64 KiB caps the output; larger images would not fit this buffer.
            byte[] aOut = new byte[65536];
            GCHandle gch = GCHandle.Alloc(aOut, GCHandleType.Pinned);
            try
            {
                IntPtr hDest = Source.IS3OpenMemoryDest(gch.AddrOfPinnedObject(), (uint)aOut.Length, false);
                uint uResult = fnWrite(hDest);
                uint uClosed = Source.IS3CloseDest(hDest);
                Assert.Equal(bReturnsCount ? uClosed : 1u, uResult);
                // Cuts the buffer to the reported length so the parsers never read trailing zeros.
                Array.Resize(ref aOut, (int)uClosed);
                return aOut;
            }
            finally
            {
                gch.Free();
            }
        }

        /// <summary>
        /// The SOF segment of a JPEG: its marker, height, width and each component's sampling byte.
        /// </summary>
        private static (byte bMarker, int iHeight, int iWidth, byte[] aSampling) ReadSOF(byte[] aJPG)
        {
            // Starts after the 2-byte SOI marker. Each segment is FF, marker, then a big-endian
            // length that counts itself but not the marker, so a 16-byte APP0 at 2 puts the next
            // segment at 20. SOF comes before scan data, so the loop stops before compressed
            // bytes.
            for (int i = 2; i + 4 < aJPG.Length; i += 2 + (aJPG[i + 2] << 8 | aJPG[i + 3]))
            {
                byte bMarker = aJPG[i + 1];
                // C0 baseline, C1 extended sequential and C2 progressive are the frame types
                // accepted.
                if (bMarker == 0xC0 || bMarker == 0xC1 || bMarker == 0xC2)
                {
                    // After the marker come length (i+2), precision (i+4), height (i+5), width
                    // (i+7) and component count (i+9), then 3 bytes per component whose middle
                    // byte is sampling: i+11+3c.
                    byte[] aSampling = new byte[aJPG[i + 9]];
                    for (int c = 0; c < aSampling.Length; c++) aSampling[c] = aJPG[i + 11 + 3 * c];
                    return (bMarker, aJPG[i + 5] << 8 | aJPG[i + 6], aJPG[i + 7] << 8 | aJPG[i + 8], aSampling);
                }
            }
            throw new InvalidDataException("no SOF");
        }

        /// <summary>
        /// The chunks of a PNG as (type, data) pairs.
        /// </summary>
        private static List<(string sType, byte[] aData)> ReadChunks(byte[] aPNG)
        {
            var lChunks = new List<(string, byte[])>();
            // Chunks follow the 8-byte signature. Each is a 4-byte length, 4-byte type, data and
            // 4-byte CRC, so the next starts 12+length later; the CRC is not checked.
            for (int i = 8; i + 8 <= aPNG.Length; )
            {
                int iLen = aPNG[i] << 24 | aPNG[i + 1] << 16 | aPNG[i + 2] << 8 | aPNG[i + 3];
                lChunks.Add((Encoding.ASCII.GetString(aPNG, i + 4, 4), aPNG.AsSpan(i + 8, iLen).ToArray()));
                i += 12 + iLen;
            }
            return lChunks;
        }

        private static byte[] WriteJPG(byte[] aRGB, uint uWidth, uint uHeight)
        {
            GCHandle gch = GCHandle.Alloc(aRGB, GCHandleType.Pinned);
            try
            {
                DPIStruct dpi = new DPIStruct { uDPIx = 72, uDPIy = 72, uDPIUints = enumDPIUnits.PixelsPerInch };
                // Quality 90 and 24 bits per pixel, so aRGB must hold width × height × 3 bytes.
                return WriteToMemory(hDest => Write.IS3WriteJPG(hDest, gch.AddrOfPinnedObject(), uWidth, uHeight, 90, 24, ref dpi, Write.enumJPGWriteFlags.None));
            }
            finally
            {
                gch.Free();
            }
        }

        [Fact]
        public void JPGDownsampleFactors()
        {
            byte[] aRGB = new byte[16 * 16 * 3];
            try
            {
                // Each sampling byte is horizontal factor × 16 + vertical factor: HiQuality gives
                // 0x11 for every component, meaning no subsampling.
                Util.IS3SetJPGDownsampleFactors(Util.enumJPGDownsample.HiQuality);
                Assert.Equal(new byte[] { 0x11, 0x11, 0x11 }, ReadSOF(WriteJPG(aRGB, 16, 16)).aSampling);
                Util.IS3SetJPGDownsampleFactors(Util.enumJPGDownsample.LowQuality);
                Assert.Equal(new byte[] { 0x22, 0x22, 0x22 }, ReadSOF(WriteJPG(aRGB, 16, 16)).aSampling);
            }
            finally
            {
                // The factors are global, so the default is restored even when an assertion fails.
                Util.IS3SetJPGDownsampleFactors(Util.enumJPGDownsample.Default_211);
            }
            // The default gives luma 2×2 and both chroma components 1×1.
            Assert.Equal(new byte[] { 0x22, 0x11, 0x11 }, ReadSOF(WriteJPG(aRGB, 16, 16)).aSampling);
        }

        private static byte[] Transform(IntPtr hSource, Util.enumJPGTransform uTransform, Util.enumJPGTransformFlags uFlags)
        {
            // The transform returns a bool, so success maps to 1 and bReturnsCount is false.
            return WriteToMemory(hDest => Util.IS3JPGTransform(hSource, hDest, uTransform, uFlags) ? 1u : 0u, false);
        }

        [Fact]
        public void JPGLosslessTransform()
        {
            IntPtr hSource = Source.IS3OpenFileSource(MetadataTests.DataPath("photo.jpg"));
            try
            {
                var sof = ReadSOF(Transform(hSource, Util.enumJPGTransform.Rotate90Right, 0));
                // The 32×16 photo turned 90° becomes 32 high by 16 wide, baseline, with 3
                // components.
                Assert.Equal((0xC0, 32, 16, 3), (sof.bMarker, sof.iHeight, sof.iWidth, sof.aSampling.Length));
                Assert.Equal(0xC2, ReadSOF(Transform(hSource, Util.enumJPGTransform.Rotate90Right, Util.enumJPGTransformFlags.ProgressiveOutput)).bMarker);
                Assert.Single(ReadSOF(Transform(hSource, Util.enumJPGTransform.Rotate90Right, Util.enumJPGTransformFlags.GrayscaleOutput)).aSampling);
            }
            finally
            {
                Source.IS3CloseSource(hSource);
            }
        }

        [Fact]
        public void JPGTransformOfNoJPEGFails()
        {
            // One 16-byte native block serves as both source and destination; it is zeroed before
            // the transform reads it.
            IntPtr pBuf = Marshal.AllocHGlobal(16);
            IntPtr hSource = Source.IS3OpenMemorySource(pBuf, 16);
            Marshal.Copy(new byte[16], 0, pBuf, 16);
            IntPtr hDest = Source.IS3OpenMemoryDest(pBuf, 16, false);
            // Sixteen zero bytes have no SOI marker, so the transform fails with
            // IS_ERR_INVALIDJPG.
            Assert.False(Util.IS3JPGTransform(hSource, hDest, Util.enumJPGTransform.Rotate180, 0));
            Assert.Equal(ISource.enumISErr.IS_ERR_INVALIDJPG, ISource.IS3GetLastError());
            Source.IS3CloseDest(hDest);
            Source.IS3CloseSource(hSource);
            Marshal.FreeHGlobal(pBuf);
        }

        private static byte[] WritePNG(byte[] aImg, uint uWidthBytes, Write.enumPNGWriteColorType uColorType, RGBQUAD[] aPal)
        {
            GCHandle gchImg = GCHandle.Alloc(aImg, GCHandleType.Pinned);
            GCHandle gchPal = GCHandle.Alloc(aPal, GCHandleType.Pinned);
            try
            {
                DPIStruct dpi = new DPIStruct { uDPIx = 72, uDPIy = 72, uDPIUints = enumDPIUnits.PixelsPerInch };
                // Writes a 2×2 image whose row stride is uWidthBytes: 6 bytes for RGB, 2 for
                // indices. The palette entry count is aPal.Length, and 0.45455 is the gamma.
                return WriteToMemory(hDest => Write.IS3WritePNG(hDest, gchImg.AddrOfPinnedObject(), 2, 2, uWidthBytes,
                    Write.enumPNGWriteComponentBitDepth.Depth_8BppOrRGB, (uint)aPal.Length, gchPal.AddrOfPinnedObject(), uColorType, 0.45455, ref dpi, 0));
            }
            finally
            {
                gchImg.Free();
                gchPal.Free();
            }
        }

        [Fact]
        public void PNGOutputText()
        {
            List<(string sType, byte[] aData)> lChunks;
            try
            {
                // The last argument selects compression: Comment goes out as tEXt, Title as zTXt.
                Assert.True(Util.IS3AddPNGOutputText("plain words", Util.enumPNGTextKeys.Comment, false));
                Assert.True(Util.IS3AddPNGOutputText("packed words", Util.enumPNGTextKeys.Title, true));
                lChunks = ReadChunks(WritePNG(new byte[12], 6, Write.enumPNGWriteColorType.RGB, new RGBQUAD[0]));
            }
            finally
            {
                // The queued texts are global and would otherwise show up in later PNG writes.
                Util.IS3ClearPNGOutputText();
            }
            // A tEXt body is keyword, NUL, then text.
            Assert.Contains(lChunks, c => c.sType == "tEXt" && Encoding.Latin1.GetString(c.aData) == "Comment\0plain words");
            byte[] aZ = lChunks.Find(c => c.sType == "zTXt").aData;
            // A zTXt body is keyword, NUL and a compression-method byte of 0, so the zlib stream
            // starts at 5+2 = 7 for "Title".
            Assert.Equal("Title\0\0", Encoding.Latin1.GetString(aZ, 0, 7));
            using var zs = new ZLibStream(new MemoryStream(aZ, 7, aZ.Length - 7), CompressionMode.Decompress);
            Assert.Equal("packed words", new StreamReader(zs, Encoding.Latin1).ReadToEnd());
        }

        [Fact]
        public void PNGPaletteKeepsColours()
        {
            // Other RGBQUAD fields stay 0, so the entries are pure red and (0,128,64).
            RGBQUAD[] aPal = { new RGBQUAD { rgbRed = 255 }, new RGBQUAD { rgbGreen = 128, rgbBlue = 64 } };
            var lChunks = ReadChunks(WritePNG(new byte[] { 0, 1, 1, 0 }, 2, Write.enumPNGWriteColorType.ColorMapped, aPal));
            // PLTE holds RGB triplets without the fourth RGBQUAD byte, 3 bytes per entry in
            // palette order.
            Assert.Equal(new byte[] { 255, 0, 0, 0, 128, 64 }, lChunks.Find(c => c.sType == "PLTE").aData);
        }
    }
}
