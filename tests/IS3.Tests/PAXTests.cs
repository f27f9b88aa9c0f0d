/*
 * Writes a small paletted image through _WritePAXFileSimple into a fixed memory buffer and
 * inspects the result. Write pins the palette, the pixels and the output buffer for the native
 * calls, closes the destination and unpins all three buffers whether or not the write succeeded.
 * The tests check that the write returns the same byte count the close reports. They also check
 * that the output contains the user name and the start of the test assembly's full name, and that
 * an empty password writes nothing and sets IS_ERR_PAXPWD.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using IS3;
using Xunit;

namespace IS3.Tests
{
    public class PAXTests
    {
        /// <summary>
        /// Writes a 4x2 8-bit image with a gray palette into a memory destination through
        /// _WritePAXFileSimple; returns what it wrote and what IS3CloseDest reports.
        /// </summary>
        private static (uint uResult, uint uClosed, byte[] aOut) Write(string pPassword)
        {
            // 256 four-byte entries, each filled with i in the first three bytes and 0 in the
            // fourth.
            byte[] aPal = new byte[1024];
            for (int i = 0; i < 256; i++) aPal[4 * i] = aPal[4 * i + 1] = aPal[4 * i + 2] = (byte)i;
            byte[] aImage = { 1, 2, 3, 4, 5, 6, 7, 8 };
            // 4096 bytes is the most the memory destination can take.
            byte[] aOut = new byte[4096];
            GCHandle gchPal = GCHandle.Alloc(aPal, GCHandleType.Pinned);
            GCHandle gchImage = GCHandle.Alloc(aImage, GCHandleType.Pinned);
            GCHandle gchOut = GCHandle.Alloc(aOut, GCHandleType.Pinned);
            try
            {
                IntPtr hDest = Source.IS3OpenMemoryDest(gchOut.AddrOfPinnedObject(), (uint)aOut.Length, false);
                uint uResult = PAX._WritePAXFileSimple(hDest, gchImage.AddrOfPinnedObject(), 4, 2, 8, gchPal.AddrOfPinnedObject(), pPassword);
                return (uResult, Source.IS3CloseDest(hDest), aOut);
            }
            finally
            {
                gchPal.Free();
                gchImage.Free();
                gchOut.Free();
            }
        }

        [Fact]
        public void WritePAXFileSimple()
        {
            var (uResult, uClosed, aOut) = Write("secret");
            Assert.Equal(uClosed, uResult);
            string sOut = Encoding.UTF8.GetString(aOut, 0, (int)uResult);
            Assert.Contains(Environment.UserName, sOut);
            // Only the first 32 characters of the assembly's full name, trimmed, are expected in
            // the output.
            Assert.Contains(typeof(PAXTests).Assembly.FullName.Substring(0, 32).Trim(), sOut);
        }

        [Fact]
        public void EmptyPasswordWritesNothing()
        {
            // The byte count is 0, and the reason is read from the last error.
            Assert.Equal(0u, Write("").uResult);
            Assert.Equal(ISource.enumISErr.IS_ERR_PAXPWD, ISource.IS3GetLastError());
        }
    }
}
