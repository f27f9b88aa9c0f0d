/*
 * Reads a JPEG path from the command line and prints the photo's EXIF Make, Model and DateTime and
 * its IPTC caption and keywords. It then writes a copy turned 90° right beside the photo. One
 * source handle feeds the EXIF reader, the IPTC reader and the lossless transform. The destination
 * is closed before the metadata handles are released, and the source is closed last. The exit code
 * is 0 only when the rotation succeeded.
 */
using System;
using System.IO;
using IS3;

namespace IS3.Example
{
    /// <summary>
    /// Prints a photo's EXIF and IPTC fields and writes it rotated losslessly beside it.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: example PHOTO.jpg");
                return 1;
            }
            string sPath = args[0];

            ISource.IS3Initialize(String.Empty);
            IntPtr hSource = Source.IS3OpenFileSource(sPath);
            if (hSource == IntPtr.Zero)
            {
                Console.Error.WriteLine($"{sPath}: {ISource.IS3GetLastError()}");
                return 1;
            }

            IntPtr hEXIF = EXIF.IS3EXIFInitialize(hSource, 0, EXIF.enumEXIFInitFlags.None);
            foreach (EXIF.enumEXIFCommonTags uTag in new[] { EXIF.enumEXIFCommonTags.Make, EXIF.enumEXIFCommonTags.Model, EXIF.enumEXIFCommonTags.DateTime })
                Console.WriteLine($"{uTag}: {EXIF.IS3EXIFGetString(hEXIF, uTag, 0)}");

            IntPtr hIPTC = IPTC.IS3IPTCInitialize(hSource, 0);
            Console.WriteLine($"Caption: {IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Caption, 0)}");
            string sKeyword;
            // Walks the repeated Keyword dataset by index until an empty string comes back; with
            // keywords alpha and beta, index 2 returns "" and ends the loop.
            for (uint uIndex = 0; (sKeyword = IPTC.IS3IPTCGetTag(hIPTC, (uint)IPTC.enumCommonIPTCTags.Keyword, uIndex)) != String.Empty; uIndex++)
                Console.WriteLine($"Keyword: {sKeyword}");

            // For a path such as pics/cat.jpg this gives the absolute form of
            // pics/cat-rotated.jpg; the extension is always replaced by .jpg.
            string sRotated = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(sPath)), Path.GetFileNameWithoutExtension(sPath) + "-rotated.jpg");
            IntPtr hDest = Source.IS3OpenFileDest(sRotated, false);
            bool bRotated = hDest != IntPtr.Zero && Util.IS3JPGTransform(hSource, hDest, Util.enumJPGTransform.Rotate90Right, 0);
            // Read straight after the open and the transform, before any other library call, so
            // the printed error belongs to them.
            ISource.enumISErr uErr = ISource.IS3GetLastError();
            // The close reports the bytes written; 0 is used when no destination was opened.
            uint uSize = hDest != IntPtr.Zero ? Source.IS3CloseDest(hDest) : 0;
            if (bRotated)
                Console.WriteLine($"{sRotated}: {uSize} bytes");
            else
                Console.Error.WriteLine($"{sRotated}: {uErr}");

            if (hIPTC != IntPtr.Zero) IPTC.IS3IPTCRelease(hIPTC);
            if (hEXIF != IntPtr.Zero) EXIF.IS3EXIFRelease(hEXIF);
            Source.IS3CloseSource(hSource);
            return bRotated ? 0 : 1;
        }
    }
}
