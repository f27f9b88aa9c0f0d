/*
 * Declares managed entry points into the native _ISource30.DLL library for image work, grouped
 * into static classes for whole-image reading, line-by-line reading, resizing, rotation, and
 * source and destination managers. Data moves through opaque IntPtr handles: a Source open call
 * yields a handle, the Read and ReadL functions take it as hSrc or hSource, and IS3CloseSource or
 * IS3CloseDest is called on it when done. Pixel buffers cross the boundary as raw pointers with
 * explicit width, height, row stride and depth, so the caller allocates them and sizes them to
 * match those numbers. The only managed logic is the pair of angle conversion helpers in Rotate.
 */
using System;
using System.Runtime.InteropServices;

namespace IS3
{
	// Reading images from a source into memory
	public class Read
	{
		/// <summary>
		/// The result is a pointer to native pixel memory, and its size follows from the out width
		/// and height; a 640 by 480 image at 24 bits per pixel carries 640*480*3 = 921,600 bytes of
		/// pixel data.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadImageToRGB")]
		public static extern IntPtr IS3ReadImageToRGB(IntPtr hSrc,out uint puWidth,out uint puHeight);
    
		/// <summary>
		/// Same shape as the RGB reader but for a four-channel result; the same 640 by 480 image at
		/// 32 bits per pixel carries 1,228,800 bytes.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadImageToRGBA")]
		public static extern IntPtr IS3ReadImageToRGBA(IntPtr hSrc, out uint puWidth, out uint puHeight);
    
		/// <summary>
		/// Takes only the source handle and reports no dimensions through out parameters, so any
		/// size information has to come from the returned block itself.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadImageToDIB")]
		public static extern IntPtr IS3ReadImageToDIB(IntPtr hSrc);
    
		/// <summary>
		/// Passed as uFlags to several format readers; because the base type is uint, it marshals
		/// as a 32-bit unsigned value.
		/// </summary>
		public enum enumDIBReadTag : uint
		{
			ReadAsRGB = 0,	// DIB image is read as a 24 bit RGB image
			ReadAsDIB = 1,	// DIB is read with original bit depth; a BITMAPINFO is allocated and filled in the the the read flags are non zero.
		};

		/// <summary>
		/// pPal is a raw pointer with no length, so any palette buffer the caller supplies has to
		/// be unmanaged or pinned memory for the duration of the call.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadBMP")]
		public static extern IntPtr IS3ReadBMP(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			IntPtr pPal,enumDIBReadTag uFlags);

		/// <summary>
		/// Same parameter list as IS3ReadBMP, so switching between the two formats only changes the
		/// entry point.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadPCX")]
		public static extern IntPtr IS3ReadPCX(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			IntPtr pPal,enumDIBReadTag uFlags);

		/// <summary>
		/// Again matches the BMP reader parameter for parameter.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadTGA")]
		public static extern IntPtr IS3ReadTGA(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			IntPtr pPal,enumDIBReadTag uFlags);

		/// <summary>
		/// Marked [Flags] so values combine with bitwise OR; NoGamma | ReadDIB gives 0x03, and
		/// (flags &amp; ReadDIB) != 0 tests one bit.
		/// </summary>
		[Flags]
		public enum enumPNGReadFlags : uint
		{
			None		= 0x00,		// no flags
			NoGamma		= 0x01,		// ignore any image gamma when loading this image.
			ReadDIB		= 0x02 		// read PNG as a DIB. Ignored if bitDepth = 0
		}
		/// <summary>
		/// Unlike the BMP-style readers, the depth here is per component (uBitsPerComponent) and
		/// the flags use enumPNGReadFlags rather than enumDIBReadTag.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadPNG")]
		public static extern IntPtr IS3ReadPNG(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerComponent,
			IntPtr pPal,enumPNGReadFlags uFlags);
		
		/// <summary>
		/// Bits combine with OR; NoTranslateRGB | ReadDIB is 0x03, and by the note on
		/// NoTranslateRGB that combination goes with a uBitsPerPixel of 32.
		/// </summary>
		[Flags]
		public enum enumJPGReadFlags : uint
		{
			None				= 0x00,		// None set
			NoTranslateRGB		= 0x01,		// Do not translate CMYK to RGB; bitsPerPixel should be set to 32 in this case
			ReadDIB				= 0x02,		// Read image as a DIB
		}
		/// <summary>
		/// This reader takes no palette pointer, unlike the BMP, PCX, TGA and PNG readers.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadJPG")]
		public static extern IntPtr IS3ReadJPG(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			enumJPGReadFlags uFlags);
    
		/// <summary>
		/// Bits combine with OR; UseDefaultWidthHeight | DIBFormat is 0x03, applying both to the
		/// metafile readers.
		/// </summary>
		[Flags]
		public enum enumWMFReadFlags : uint
		{
			None					= 0x00,		// none set or invalid combination
			UseDefaultWidthHeight	= 0x01,		// WMFs may not have a specific size. This causes it to use those passed in for the size.
			DIBFormat				= 0x02		// Read as a 32 bit DIB DIB if set; otherwise RGB is returned
		};

		/// <summary>
		/// Takes a path, not a source handle; with no CharSet set, the string marshals as a
		/// null-terminated ANSI pointer. uDefWidth and uDefHeight supply the size used with
		/// UseDefaultWidthHeight, and clrBackground goes by reference, so native code receives a
		/// pointer to the caller's COLORREF.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadMetafile")]
		public static extern IntPtr IS3ReadMetafile(string pFileName,out uint puWidth,out uint puHeight,
			uint uDefWidth,uint uDefHeight,ref COLORREF clrBackground,enumWMFReadFlags uFlags);

		/// <summary>
		/// Same as IS3ReadMetafile but starts from an existing native metafile handle instead of a
		/// path.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadMetafileHandle")]
		public static extern IntPtr IS3ReadMetafileHandle(IntPtr hEmf,out uint puWidth,out uint puHeight,
			uint uDefWidth,uint uDefHeight,ref COLORREF clrBackground,enumWMFReadFlags uFlags);

		/// <summary>
		/// PSD reader with the BMP-style parameter list.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadPSD")]
		public static extern IntPtr IS3ReadPSD(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			IntPtr pPal,enumDIBReadTag uFlags);

		/// <summary>
		/// Adds an ANSI-marshaled password string and takes uBytesPerPixel rather than bits, so
		/// 24-bit output is requested as 3, not 24.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadTLA")]
		public static extern IntPtr IS3ReadTLA(IntPtr hSource,out uint puWidth,out uint puHeight,string pPassword,uint uBytesPerPixel,
			IntPtr pPal,enumDIBReadTag uFlags);

		/// <summary>
		/// Bits combine with OR; ReadDIB | ReturnCMYK is 0x06, while IgnoreOrientation alone is
		/// 0x01.
		/// </summary>
		[Flags]
		public enum enumTiffReadFlags : uint
		{
			None				= 0x00,		// no flags
			IgnoreOrientation	= 0x01,		// ignore any orientation or resolution information
			ReadDIB				= 0x02,		// return TIFF as a DIB (bitsPerPixel = 0 to read native image)
			ReturnCMYK			= 0x04,		// for 32 bit TIFFs, return the 32 bit/pixel data info raw format; otherwise it's RGB
		};

		/// <summary>
		/// uFrameIndex chooses the page; IS3GetTIFFPageCount on the same source handle reports how
		/// many pages there are.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadTIFF")]
		public static extern IntPtr IS3ReadTIFF(IntPtr hSource,out uint puWidth,out uint puHeight,uint uBitsPerPixel,
			IntPtr pPal,uint uFrameIndex,enumTiffReadFlags uFlags);
    
		/// <summary>
		/// Returns a plain uint count for the source handle, used to bound uFrameIndex for
		/// IS3ReadTIFF.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GetTIFFPageCount")]
		public static extern uint IS3GetTIFFPageCount(IntPtr hSource);

		/// <summary>
		/// The argument order differs from the other readers: pPal comes before uBitsPerPixel here,
		/// so a call copied from IS3ReadBMP has to be reordered.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadWBMP")]
		public static extern IntPtr IS3ReadWBMP(IntPtr hSource,out uint puWidth, out uint puHeight,IntPtr pPal,uint uBitsPerPixel,
			enumDIBReadTag uFlags);

		/// <summary>
		/// The native return is marshaled as a 4-byte unsigned integer and cast straight to
		/// enumGuessFileType, so any number the library returns becomes an enum value even if no
		/// named member matches it.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GuessFileType")]
		[return: MarshalAs(UnmanagedType.U4)]
		public static extern enumGuessFileType IS3GuessFileType(IntPtr hSource);

		/// <summary>
		/// Values 1 through 6 each double both sides of the previous size, from 192 by 128 up to
		/// 6144 by 4096; no member has the value 0.
		/// </summary>
		public enum enumPCDSubImageSize : uint
		{
			Sub_192x128   = 1,	// 192 x 128 pixels
			Sub_384x256   = 2,	// 384 x 256 pixels
			Sub_768x512   = 3,	// 768 x 512 pixels
			Sub_1536x1024 = 4,	// 1536 x 1024 pixels
			Sub_3072x2048 = 5,	// 3072 x 2048 pixels
			Sub_6144x4096 = 6	// 6144 x 4096 pixels (highest resolution)
		};

		/// <summary>
		/// uSubImage picks one of the sizes listed in enumPCDSubImageSize, and the chosen
		/// dimensions come back through the out parameters.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadPCD")]
		public static extern IntPtr IS3ReadPCD(IntPtr hSource,out uint puWidth,out uint puHeight,
			enumPCDSubImageSize uSubImage,enumDIBReadTag uFlags);

		/// <summary>
		/// Same as IS3ReadPCD but selects the image by a numeric uIndex instead of a size enum.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadPCDIndex")]
		public static extern IntPtr IS3ReadPCDIndex(IntPtr hSource,out uint puWidth,out uint puHeight,uint uIndex,
			enumDIBReadTag uFlags);
    
	}
    
	// Reading a single line of an image at a time
	public class ReadL
	{
		// BMP
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3InitReadBMPLines")]
		public static extern IntPtr IS3InitReadBMPLines(IntPtr hSource,
		out uint puWidth,out uint puHeight,IntPtr pPal);

		/// <summary>
		/// hSingle is the handle returned by IS3InitReadBMPLines; each call hands back a row
		/// pointer and that row's index through out parameters. The bool result is marshaled from a
		/// 4-byte Win32 BOOL, so any non-zero native value reads as true.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadNextBMPLine")]
		public static extern bool IS3ReadNextBMPLine(IntPtr hSingle,out IntPtr pRow,out uint puRowIndex);
    
		/// <summary>
		/// Ends the BMP line-reading session started by IS3InitReadBMPLines; after this the hSingle
		/// handle is finished with.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DestroyReadBMPLines")]
		public static extern bool IS3DestroyReadBMPLines(IntPtr hSingle);

		// PCX

		[DllImport("_ISource30.DLL", EntryPoint = "_IS3InitReadPCXLines")]
		public static extern IntPtr IS3InitReadPCXLines(IntPtr hSource,
			out uint puWidth,out uint puHeight,IntPtr pPal);

		/// <summary>
		/// PCX counterpart of IS3ReadNextBMPLine, taking the handle from IS3InitReadPCXLines.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadNextPCXLine")]
		public static extern bool IS3ReadNextPCXLine(IntPtr hSingle,out IntPtr pRow,out uint puRowIndex);
    
		/// <summary>
		/// Ends the PCX session begun by IS3InitReadPCXLines.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DestroyReadPCXLines")]
		public static extern bool IS3DestroyReadPCXLines(IntPtr hSingle);

		// JPG
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3InitReadJPGLines")]
		public static extern IntPtr IS3InitReadJPGLines(IntPtr hSource,
			out uint puWidth,out uint puHeight,uint uBitsPerPixel,uint uTranslate);

		/// <summary>
		/// Takes the handle from IS3InitReadJPGLines, whose uTranslate is a plain uint rather than
		/// the enumJPGReadFlags type used by IS3ReadJPG.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadNextJPGLine")]
		public static extern bool IS3ReadNextJPGLine(IntPtr hSingle,out IntPtr pRow,out uint puRowIndex);
    
		/// <summary>
		/// Ends the JPEG line session.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DestroyReadJPGLines")]
		public static extern bool IS3DestroyReadJPGLines(IntPtr hSingle);

		// TLA
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3InitReadTLALines")]
		public static extern IntPtr IS3InitReadTLALines(IntPtr hSource,
			out uint puWidth,out uint puHeight,uint uBytesPerPixel,IntPtr pPal,string pPassword);

		/// <summary>
		/// Row reader for the handle from IS3InitReadTLALines, which, like IS3ReadTLA, takes a
		/// password string and a bytes-per-pixel count.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadNextTLALine")]
		public static extern bool IS3ReadNextTLALine(IntPtr hSingle,out IntPtr pRow,out uint puRowIndex);
    
		/// <summary>
		/// Ends the TLA line session.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DestroyReadTLALines")]
		public static extern bool IS3DestroyReadTLALines(IntPtr hSingle);
		
		// PNG
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3InitReadPNGLines")]
		public static extern IntPtr IS3InitReadPNGLines(IntPtr hSource,out uint puWidth,out uint puHeight,
			IntPtr pPal,bool uNoGamma);
		
		/// <summary>
		/// Reads rows for the handle from IS3InitReadPNGLines, whose gamma switch is a bool
		/// marshaled as a 4-byte BOOL rather than the NoGamma bit of enumPNGReadFlags.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ReadNextPNGLine")]
		public static extern bool IS3ReadNextPNGLine(IntPtr hSingle,out IntPtr pRow,out uint puRowIndex);

		/// <summary>
		/// Ends the PNG line session.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DestroyReadPNGLines")]
		public static extern bool IS3DestroyReadPNGLines(IntPtr hSingle);
	}

	/// <summary>
	/// Scales pixels from one caller-allocated buffer into another; every entry point returns a
	/// 4-byte BOOL marshaled as bool, and all but IS3ResizeRGBMasked take dimensions and row
	/// strides for both sides.
	/// </summary>
	public class Resize
	{
		/// <summary>
		/// Stride is given apart from width so padded rows can be described: a 101-pixel row at 3
		/// bytes per pixel holds 303 bytes of pixels, but rounded up to a 4-byte boundary it is
		/// 304, and 304 then goes in uInRowStride.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeImage")]
		public static extern bool IS3ResizeImage(IntPtr pImgSrc,uint uWidth,uint uHeight,uint uInRowStride,
			IntPtr pImgDest,uint uOutWidth,uint uOutHeight,uint uOutRowStride,uint uBytesPerPixel);

		/// <summary>
		/// Same argument layout as IS3ResizeImage, with the widths named explicitly in pixels
		/// (uSrcWidthPix, uDestWidthPix) to keep them apart from the strides.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeImageBicubic")]
		public static extern bool IS3ResizeImageBicubic(IntPtr pImgSrc,uint uSrcWidthPix,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pImgDest,uint uDestWidthPix,uint uDestHeight,uint uDestRowStride,uint uBytesPerPixel);
    
		/// <summary>
		/// Chooses the kernel for the Filter resize calls and is passed with MarshalAs U4 as a
		/// 32-bit value; its fourteen members run from 0x00 to 0x0d.
		/// </summary>
		public enum enumResizeFilter : uint
		{
			Box 		= 0x00,
			Triangle	= 0x01,
			Hamming		= 0x02,
			Gaussian	= 0x03,
			Bell		= 0x04,
			B_Spline	= 0x05,
			Cubic1		= 0x06,
			Cubic2		= 0x07,
			Lanzcos		= 0x08,
			Mitchell	= 0x09,
			Sinc		= 0x0a,
			Hermite		= 0x0b,
			Hanning		= 0x0c,	//Raised cosine
			Catrom		= 0x0d	// good cubic choice
		};

		/// <summary>
		/// Same layout as IS3ResizeImage plus an explicit enumResizeFilter choice as the last
		/// argument.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeFilterImage")]
		public static extern bool IS3ResizeFilterImage(IntPtr pImgSrc,uint uSrcWidth,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pImgDest,uint uDestWidth,uint uDestHeight,uint uOutRowStride,uint uBytesPerPixel,
			[MarshalAs(UnmanagedType.U4)] enumResizeFilter uFilter);
    
		/// <summary>
		/// For 8-bit palette images: uColors and pPal describe the palette, and there is no
		/// bytes-per-pixel argument.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Resize8Bit")]
		public static extern bool IS3Resize8Bit(IntPtr pImgSrc,uint uSrcWidthPix,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pImgDest,uint uDestWidthPix,uint uDestHeight,uint uDestRowStride,uint uColors,IntPtr pPal);
    
		/// <summary>
		/// Bit-packed buffers carry no bytes-per-pixel; a 100-pixel 1-bit row needs at least 13
		/// bytes (100 / 8 rounded up), which is why the strides are passed separately.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Resize1Bit")]
		public static extern bool IS3Resize1Bit(IntPtr p1BitSrc,uint uSrcWidthPix,uint uSrcHeight,uint uSrcRowStride,
			IntPtr p1BitDest,uint uDestWidthPix,uint uDestHeight,uint uDestRowStride);

		/// <summary>
		/// Same argument layout as IS3ResizeImage under a separate entry point.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3SimpleResampleImage")]
		public static extern bool IS3SimpleResampleImage(IntPtr pInImage,uint uInWidth,uint uInHeight,uint uInRowStride,
			IntPtr pOutImage, uint uOutWidth, uint uOutHeight, uint uOutRowStride,uint uBytesPerPixel);
    

		// uMethod is based on Decimate1BitImg/DecimateImg/Decimate8Bit
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3DecimateImage")]
		public static extern bool IS3DecimateImage(IntPtr pImage,uint uWidth,uint uHeight,uint uInRowStride,
			IntPtr pImageOut,uint uOutWidth,uint uOutHeight,uint uOutRowStride,uint uBytesPerPixel,uint uMethod);
    
		/// <summary>
		/// Takes a palette pointer and colour count; the trailing uUnused keeps the managed
		/// argument list matching the native one.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Decimate8Bit")]
		public static extern bool IS3Decimate8Bit(IntPtr pImage,uint uInWidth,uint uInHeight,uint uInRowStride,
			IntPtr pOut,uint uOutWidth,uint uOutHeight,uint uOutRowStride,IntPtr pPal,uint uPalColors,uint uUnused);
    
		/// <summary>
		/// Reads 8-bit palette input and writes 24-bit output; uSwapRedBlue is a uint here, while
		/// IS3ResizeImage8To24 takes a bool for its swap.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Decimate8BitTo24")]
		public static extern bool IS3Decimate8BitTo24(IntPtr pIn,uint uInWidth,uint uInHeight,uint uInRowStride,
			IntPtr pOut,uint uOutWidth,uint uOutHeight,uint uOutRowStride,IntPtr pPal,uint uPalColors,uint uSwapRedBlue);
    
		/// <summary>
		/// uCutoff is passed through as a plain number for the 1-bit input, with a trailing uUnused
		/// as in IS3Decimate8Bit.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Decimate1BitImage")]
		public static extern bool IS3Decimate1BitImage(IntPtr pIn,uint uInWidth,uint uInHeight,uint uInRowStride,
			IntPtr pOut,uint uOutWidth,uint uOutHeight,uint uOutRowStride,uint uCutoff,uint uUnused);

		// Set to TRUE in uFlags to have 0 read as white values in the 8 bit image.
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Decimate1BitTo8Gray")]
		public static extern bool IS3Decimate1BitTo8Gray(IntPtr pIn,uint uInWidth,uint uInHeight,uint uInRowStride,
            IntPtr pOut,uint uOutWidth,uint uOutHeight, uint uOutRowStride,uint uFlags);

		// same as above but zero is assumed to be white; like the Resize1Bit/ResizeImg funcitons this must read
		// from the leftmost bit to the right and it must be MSB first.
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeOneTo8Gray")]
		public static extern bool IS3ResizeOneTo8Gray(IntPtr pIn,uint uSrcWidthPix,uint uSrcHeight,uint uInRowStride,
			IntPtr pOut,uint uDestWidthPix,uint uDestHeight,uint uOutRowStride,uint uZeroIsWhite );

		/// <summary>
		/// Combines a filter choice with the uZeroIsWhite switch of IS3ResizeOneTo8Gray.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeFilterImageOneTo8Gray")]
		public static extern bool IS3ResizeFilterImageOneTo8Gray(IntPtr pSrc,uint uSrcWidth,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pDest,uint uDestWidth,uint uDestHeight,uint uDestRowStride,[MarshalAs(UnmanagedType.U4)] enumResizeFilter uFilter,uint uZeroIsWhite);

		/// <summary>
		/// The red/blue swap here is a bool marshaled as a 4-byte BOOL, where IS3Decimate8BitTo24
		/// uses a uint.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeImage8To24")]
		public static extern bool IS3ResizeImage8To24(IntPtr pSrc,uint uSrcWidth,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pDest,uint uDestWidth,uint uDestHeight,uint uDestRowStride,IntPtr pPal,bool bSwapRedBlue );

		/// <summary>
		/// uColorBGR sits between the filter and the palette pointer, so argument order differs
		/// from IS3ResizeImage8To24, where pPal comes before the swap flag.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeFilterImage8To24")]
		public static extern bool IS3ResizeFilterImage8To24(IntPtr pSrc,uint uSrcWidth,uint uSrcHeight,uint uSrcRowStride,
			IntPtr pDest,uint uDestWidth,uint uDestHeight,uint uDestRowStride,[MarshalAs(UnmanagedType.U4)] enumResizeFilter uFilter,uint uColorBGR,IntPtr pPal );
		
		// antialiased masking
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ResizeRGBMasked")]
		public static extern bool IS3ResizeRGBMasked(IntPtr pRGB,uint uWidth,uint uHeight,IntPtr pRGBOut,
			uint uOutWidth, uint uOutHeight, ref COLORREF clrMask);
	}

	/// <summary>
	/// Rotates and shears pixel buffers through the native library, including quick 90-degree-step
	/// rotations, and holds two managed angle conversions; all angle arguments are radians, so
	/// degree values go through _DegreesToRadians first.
	/// </summary>
	public class Rotate
	{
		/// <summary>
		/// Passed with MarshalAs U4 to IS3RotateImage and IS3RotateOneBitImage as a 32-bit value.
		/// </summary>
		public enum enumRotateMethod : uint
		{
			Fast	= 0x00,	// 8/1 bit only
			Bilinear= 0x01, // 1,8,24,32 bit
			Bicubic	= 0x02
		}

		// pInBuf should have been allocated with at least uOutBufSize bytes.
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3RotateImage")]
		public static extern bool IS3RotateImage(IntPtr inBuf,uint uWidth,uint uHeight,uint uBytesPerPixel,
			uint uInRowStride, IntPtr pOut, uint uOutRowStride,uint uOutBufSize,IntPtr pPal,uint uPalColors,
			double radians, [MarshalAs(UnmanagedType.U4)] enumRotateMethod uMethod);

		//This version only works on 1 bit images.
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3RotateOneBitImage")]
		public static extern bool IS3RotateOneBitImage(IntPtr inBuf,uint uWidth,uint uHeight,uint uInRowStride,
			IntPtr pOut, uint uOutRowStride,uint uOutBufSize,
			double radians, [MarshalAs(UnmanagedType.U4)] enumRotateMethod uMethod);


		/// <summary>
		/// Takes the same angle, size and depth as IS3RotateImage and returns a byte count as uint,
		/// the figure that call's uOutBufSize and the buffer allocation should use.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GetRotatedBufSize")]
		public static extern uint IS3GetRotatedBufSize(double radians,uint uWidth,uint uHeight,uint uBytesPerPixel);
    
		/// <summary>
		/// Reports the rotated width and height through out parameters, from which the caller can
		/// work out the output row stride.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GetRotatedPixelSize")]
		public static extern bool IS3GetRotatedPixelSize(double radians,uint uWidth,uint uHeight,
			out uint pWidth,out uint pHeight);
    
		/// <summary>
		/// Multiplies by 180 and divides by pi; an input of pi/2 (about 1.5708) gives 90.
		/// </summary>
		public static double _RadiansToDegrees(double rad)
		{
			return 180.0 * rad / Math.PI;
		}
		/// <summary>
		/// Inverse of _RadiansToDegrees; 90 gives pi*90/180 = pi/2, about 1.5708, the form the
		/// rotate calls take.
		/// </summary>
		public static double _DegreesToRadians(double deg)
		{
			return Math.PI * deg / 180.0;
		}
	
		/// <summary>
		/// Three multiples of 90 degrees with values 0 to 2, passed as U4; there is no zero-degree
		/// member.
		/// </summary>
		public enum enumQuickRotate : uint
		{
			Rotate90	= 0x00,
			Rotate180	= 0x01,
			Rotate270	= 0x02
		}

		// Fast orthogonal rotation
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3QuickRotateImageInPlace")]
		public static extern bool IS3QuickRotateImageInPlace(IntPtr pImage,uint uWidth,uint uHeight,
			[MarshalAs(UnmanagedType.U4)] enumQuickRotate uRotate,uint uBytesPerPixel );
    
		/// <summary>
		/// Writes to a separate pOutput with its own stride; at 90 or 270 degrees width and height
		/// swap, so a 200 by 100 image at 3 bytes per pixel comes out 100 wide and 200 tall,
		/// needing at least 300 bytes per output row.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3QuickRotateImage")]
		public static extern bool IS3QuickRotateImage(IntPtr pImage,uint uWidth,uint uHeight,uint uInRowStride,
			IntPtr pOutput,uint uOutRowStride,[MarshalAs(UnmanagedType.U4)] enumQuickRotate uRotate,uint uBytesPerPixel);
    
		/// <summary>
		/// 1-bit variant with no bytes-per-pixel argument; its width and height carry an n prefix
		/// but are still uint.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3QuickRotate1Bit")]
		public static extern bool IS3QuickRotate1Bit(IntPtr pInBuf,uint nInWidth,uint nInHeight,uint uInRowStride,
			IntPtr pOutBuf,uint uOutRowStride, [MarshalAs(UnmanagedType.U4)] enumQuickRotate uRotate);
    
		/// <summary>
		/// xOffset is the only signed int among the size arguments, so it can take negative values;
		/// clrBack goes by reference to the native side, and the palette pointer and count follow
		/// at the end.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ShearImageX")]
		public static extern bool IS3ShearImageX(IntPtr pImage,uint uWidth,uint uHeight,uint uBytesPerPixel,
			uint uInRowStride, IntPtr pOut, int xOffset, uint uOutRowStride, ref COLORREF clrBack,
			bool bFast, IntPtr pPal,uint uPalColors);
    
		/// <summary>
		/// Vertical counterpart taking a signed yOffset and the same background, bFast and palette
		/// arguments.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3ShearImageY")]
		public static extern bool IS3ShearImageY(IntPtr pImage,uint uWidth,uint uHeight,uint uBytesPerPixel,
			uint uInRowStride, IntPtr pOut, int yOffset, uint uOutRowStride, ref COLORREF clrBack,
			bool bFast, IntPtr pPal,uint uPalColors);
    
	}

	// Source managers
	public class Source
	{
		// For reading
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenFileSource")]
		public static extern IntPtr IS3OpenFileSource(string pFileName);
    
		/// <summary>
		/// Wraps an existing OS handle as a source and returns an IntPtr handle, usable by the
		/// readers just like the one from IS3OpenFileSource.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenHandleSource")]
		public static extern IntPtr IS3OpenHandleSource(IntPtr handle);
    
		/// <summary>
		/// pInBuf is a raw pointer, so a managed byte array has to be pinned (fixed or a GCHandle)
		/// for as long as the source may read it; uBufLen is its length in bytes.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenMemorySource")]
		public static extern IntPtr IS3OpenMemorySource(IntPtr pInBuf,uint uBufLen);

		/// <summary>
		/// These delegates are marshaled as function pointers for IS3OpenUserSource and
		/// IS3OpenUserDest, and each takes a uint user-data argument that mirrors uUserInfo. The
		/// delegate instances must stay referenced in managed code until the handle is closed, or
		/// the garbage collector may free the thunk native code calls.
		/// </summary>
		public delegate bool UserSourceOpen(uint uUserData);
		public delegate bool UserSourceClose(uint uUserData);
		/// <summary>
		/// Receives a native buffer pointer and a byte count and returns a uint, the same shape as
		/// IS3Read.
		/// </summary>
		public delegate uint UserSourceRead(IntPtr pBuffer,uint uNumBytes,uint uUserData);
		/// <summary>
		/// Origin codes shared by the seek callback and IS3Seek, marshaled as 32-bit values.
		/// </summary>
		public enum enumSeekOrigin : uint
		{
			FileStart 		= 0x00,
			CurrentPosition	= 0x01,
			FromEOF			= 0x02
		};
		/// <summary>
		/// The offset is an unsigned uint, read against one of the enumSeekOrigin codes.
		/// </summary>
		public delegate bool UserSourceSeek(uint uOffset,[MarshalAs(UnmanagedType.U4)] enumSeekOrigin uOrigin,uint uUserData);
		/// <summary>
		/// Position and size come back through an out uint, leaving the bool return free for the
		/// status.
		/// </summary>
		public delegate bool UserSourceGetPos(uint uUserData,out uint uPos);
		public delegate bool UserSourceGetSize(uint uUserData,out uint uSize);
		/// <summary>
		/// End-of-data check that takes only the user-data value.
		/// </summary>
		public delegate bool UserSourceEOF(uint uUserData);
    
		// following 2 are used for call backs
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenUserSource")]
		public static extern IntPtr IS3OpenUserSource(
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceOpen pOpenFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceRead pReadFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceSeek pSeekFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceGetPos pPosFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceGetSize pSizeFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceEOF pEOFFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceClose pCloseFn,
			uint uUserInfo);

		/// <summary>
		/// Returns a uint rather than bool and is called on a handle from the Open...Source calls.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3CloseSource")]
		public static extern uint IS3CloseSource(IntPtr hSource);

		// for writing data out
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenFileDest")]
		public static extern IntPtr IS3OpenFileDest(string pFileName,bool bAppend);
		/// <summary>
		/// Destination over an existing OS handle; bAppend marshals as a 4-byte BOOL.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenHandleDest")]
		public static extern IntPtr IS3OpenHandleDest(IntPtr handle,bool bAppend);
		/// <summary>
		/// Output memory of uBufLen bytes that, like the memory source, has to stay pinned while
		/// the destination may write to it.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenMemoryDest")]
		public static extern IntPtr IS3OpenMemoryDest(IntPtr pOutBuf,uint uBufLen,bool bAppend);
    
		/// <summary>
		/// Write callback for IS3OpenUserDest, shaped like UserSourceRead but returning bool.
		/// </summary>
		public delegate bool UserSourceWrite(IntPtr pBuffer,uint uNumBytes,uint uUserData);

		/// <summary>
		/// Takes the write callback alongside the source callbacks, and the keep-alive rule for
		/// delegates holds for every one passed here.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3OpenUserDest")]
		public static extern IntPtr IS3OpenUserDest(
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceOpen pOpenFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceWrite pWriteFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceRead pReadFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceSeek pSeekFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceGetPos pPosFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceGetSize pSizeFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceEOF pEOFFn,
			[MarshalAs(UnmanagedType.FunctionPtr)] UserSourceClose pCloseFn,
			bool bAppend,
			uint uUserInfo);

		/// <summary>
		/// Counterpart of IS3CloseSource for handles from the Open...Dest calls, also returning a
		/// uint.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3CloseDest")]
		public static extern uint IS3CloseDest(IntPtr hDest);

		// read and write functions; for advanced file handlers; normally only
		// called internally; may cause internal issues the caller should not
		// be aware of
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Read")]
		public static extern uint IS3Read(IntPtr hSource,IntPtr pData, uint uDataLen);

		/// <summary>
		/// Writes uDataLen bytes from the raw pData pointer to a destination handle and returns a
		/// marshaled BOOL.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Write")]
		public static extern bool IS3Write(IntPtr hDest,IntPtr pData,uint uDataLen);

		/// <summary>
		/// Takes a generic manager handle; the unsigned offset is read against the given
		/// enumSeekOrigin code.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3Seek")]
		public static extern bool IS3Seek(IntPtr hMgr,uint uOffset,[MarshalAs(UnmanagedType.U4)] enumSeekOrigin uOrigin);
    
		/// <summary>
		/// The current position comes back through the out parameter.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GetPos")]
		public static extern bool IS3GetPos(IntPtr hMgr,out uint puPos);
    
		/// <summary>
		/// The total size comes back through the out parameter.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3GetSize")]
		public static extern bool IS3GetSize(IntPtr hMgr, out uint puSize);
    
		/// <summary>
		/// End-of-data test on a manager handle, returned as a marshaled BOOL.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3EOF")]
		public static extern bool IS3EOF(IntPtr hMgr);
    
		/// <summary>
		/// Checks a manager handle and returns a marshaled BOOL, so any non-zero native result
		/// reads as true.
		/// </summary>
		[DllImport("_ISource30.DLL", EntryPoint = "_IS3IsValidManager")]
		public static extern bool IS3IsValidManager(IntPtr hMgr);
	}


}
