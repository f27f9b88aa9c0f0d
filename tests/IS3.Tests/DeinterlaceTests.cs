/*
 * Checks each deinterlace method on a tiny image whose rows have distinct values, so each expected
 * array shows which row fed which output row. Run fills the rows, pins the buffer for the native
 * call and frees it even when the call fails. It then checks that every row stayed uniform and
 * that the stride padding is intact.
 */
using System;
using System.Runtime.InteropServices;
using IS3;
using Xunit;

namespace IS3.Tests
{
    public class DeinterlaceTests
    {
        /// <summary>
        /// Deinterlaces a 2x5 8-bit image whose rows hold 10, 100, 30, 200 and 70, with a 4-byte
        /// stride whose padding must stay untouched; returns each row's first pixel.
        /// </summary>
        private static byte[] Run(Proc.enumDeinterlaceMethod D_Method, Proc.enumDeinterlaceSub_DuplicateOrInterpolate D_DupOrInterp,
            Proc.enumDeinterlaceSub_Merge D_Merge)
        {
            byte[] aRows = { 10, 100, 30, 200, 70 };
            byte[] aImage = new byte[20];
            for (int y = 0; y < 5; y++)
            {
                // Pixel bytes 0–1 of each 4-byte row get the row value; bytes 2–3 are padding set
                // to 0xEE as a sentinel.
                aImage[4 * y] = aImage[4 * y + 1] = aRows[y];
                aImage[4 * y + 2] = aImage[4 * y + 3] = 0xEE;
            }
            // Pinned so the garbage collector cannot move the array while the native code writes
            // through the raw pointer.
            GCHandle gch = GCHandle.Alloc(aImage, GCHandleType.Pinned);
            try
            {
                Assert.True(Proc.IS3Deinterlace(gch.AddrOfPinnedObject(), 2, 5, 1, 4, D_Method, D_DupOrInterp, D_Merge));
            }
            finally
            {
                gch.Free();
            }
            for (int y = 0; y < 5; y++)
            {
                // Both pixels of a row must still match and the padding byte must still be 0xEE,
                // which shows the routine kept within width, not stride.
                Assert.Equal(aImage[4 * y], aImage[4 * y + 1]);
                Assert.Equal(0xEE, aImage[4 * y + 2]);
                aRows[y] = aImage[4 * y];
            }
            return aRows;
        }

        [Fact]
        public void MethodsAndSubOptions()
        {
            // Even rows 0, 2 and 4 are kept and each odd row copies the row above: row 1 becomes
            // 10 and row 3 becomes 30.
            Assert.Equal(new byte[] { 10, 10, 30, 30, 70 }, Run(Proc.enumDeinterlaceMethod.Duplicate,
                Proc.enumDeinterlaceSub_DuplicateOrInterpolate.RetainEvenLines, Proc.enumDeinterlaceSub_Merge.Hanning));
            // Odd rows 1 and 3 are kept; row 0 takes the row below (100), row 2 takes row 1 (100)
            // and row 4 takes row 3 (200).
            Assert.Equal(new byte[] { 100, 100, 100, 200, 200 }, Run(Proc.enumDeinterlaceMethod.Duplicate,
                Proc.enumDeinterlaceSub_DuplicateOrInterpolate.RetainOddLines, Proc.enumDeinterlaceSub_Merge.Bilinear));
            // Odd rows become the mean of their neighbours: (10+30)/2 = 20 and (30+70)/2 = 50.
            Assert.Equal(new byte[] { 10, 20, 30, 50, 70 }, Run(Proc.enumDeinterlaceMethod.Interpolate,
                Proc.enumDeinterlaceSub_DuplicateOrInterpolate.RetainEvenLines, Proc.enumDeinterlaceSub_Merge.Lanzcos));
            // Rows are averaged in pairs, (10+100)/2 = 55 and (30+200)/2 = 115; the unpaired last
            // row keeps 70.
            Assert.Equal(new byte[] { 55, 55, 115, 115, 70 }, Run(Proc.enumDeinterlaceMethod.Merge,
                Proc.enumDeinterlaceSub_DuplicateOrInterpolate.RetainOddLines, Proc.enumDeinterlaceSub_Merge.Hanning));
        }
    }
}
