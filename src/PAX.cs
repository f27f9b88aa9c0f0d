/*
 * Declares P/Invoke bindings into the native `_ISource30.dll` for reading and writing PAX images,
 * either whole or row by row, and for PAX tags, author info and IDs. It also adds one managed
 * helper that writes an image in a single call. The row-by-row read and write entry points each
 * return a handle from their init call, which the matching next-line and destroy calls take as
 * `hSingle`. The helper builds an ID into a 128-byte unmanaged buffer and registers it, with the
 * calling assembly's name and the user name, as output info before writing with `Type3`
 * encryption.
 */
using System;
using System.Runtime.InteropServices;
namespace IS3
{
	public class PAX
	{
		[DllImport("_ISource30.dll", EntryPoint = "_IS3ReadPAX")]
		public static extern IntPtr IS3ReadPAX(IntPtr hSource, out UInt32 puWidth, out UInt32 puHeight, UInt32 uBitsPerPixel, IntPtr pPal, String pPassword, [MarshalAs(UnmanagedType.U4)] Read.enumDIBReadTag uFlags);

		/// <summary>
		/// The returned handle is what `IS3ReadNextPAXLine` and `IS3DestroyReadPAXLines` expect as
		/// `hSingle`.
		/// </summary>
		[DllImport("_ISource30.dll", EntryPoint = "_IS3InitReadPAXLines")]
		public static extern IntPtr IS3InitReadPAXLines(IntPtr hSource, out UInt32 puWidth, out UInt32 puHeight, UInt32 uBitsPerPixel, IntPtr pPal, String pPassword);

		[DllImport("_ISource30.dll", EntryPoint = "_IS3ReadNextPAXLine")]	
		public static extern bool IS3ReadNextPAXLine(IntPtr hSingle, IntPtr pRow, out UInt32 puRowIndex);

		[DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyReadPAXLines")]
		public static extern bool IS3DestroyReadPAXLines(IntPtr hSingle);


		[DllImport("_ISource30.dll", EntryPoint = "_IS3WritePAX")]	
		public static extern UInt32 IS3WritePAX(IntPtr hDest, IntPtr pImg, UInt32 uWidth, UInt32 uHeight, String pPassword, [MarshalAs(UnmanagedType.U4)] enumPAXEncryption uEncType, UInt32 uBitsPerPixel, IntPtr pPal, UInt32 uFlags);

		/// <summary>
		/// The returned handle feeds `IS3WriteNextPAXLine` and `IS3DestroyWritePAXLines`.
		/// </summary>
		[DllImport("_ISource30.dll", EntryPoint = "_IS3InitWritePAXLines")]
		public static extern IntPtr IS3InitWritePAXLines(IntPtr hDest, UInt32 uWidth, UInt32 uHeight, IntPtr pPal, UInt32 uBitsPerPixel, String pPassword, [MarshalAs(UnmanagedType.U4)] enumPAXEncryption uEncType, UInt32 uFlags);

		[DllImport("_ISource30.dll", EntryPoint = "_IS3WriteNextPAXLine")]	
		public static extern bool IS3WriteNextPAXLine(IntPtr hSingle, IntPtr pRow);

		[DllImport("_ISource30.dll", EntryPoint = "_IS3DestroyWritePAXLines")]
		public static extern bool IS3DestroyWritePAXLines(IntPtr hSingle);

		
		[DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXID")]
		public static extern bool IS3GetPAXID(IntPtr hSource, IntPtr pID);
	
		
		[DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXInputTagCount")]
		public static extern UInt32 IS3GetPAXInputTagCount();

		[DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXInputTag")]
		public static extern bool IS3GetPAXInputTag(UInt32 uIndex, out String pName, out IntPtr phData, out UInt32 puDataLen);
		
		[DllImport("_ISource30.dll", EntryPoint = "_IS3AddPAXOutputTag")]
		public static extern bool IS3AddPAXOutputTag(String pName, IntPtr pData, UInt32 uDataLen);
	
		[DllImport("_ISource30.dll", EntryPoint = "_IS3ClearPAXOutputTags")]
		public static extern void IS3ClearPAXOutputTags();
	
		[DllImport("_ISource30.dll", EntryPoint = "_IS3SetPAXOutputInfo")]
		public static extern bool IS3SetPAXOutputInfo(String pAppName, String pAuthor, IntPtr pID);
		
		[DllImport("_ISource30.dll", EntryPoint = "_IS3GetPAXInputInfo")]
		public static extern bool IS3GetPAXInputInfo(out String pAppName, out String pAuthor, out IntPtr pID);
		
		[DllImport("_ISource30.dll", EntryPoint = "_IS3MakePAXID")]		
		public static extern bool IS3MakePAXID(String pSeedString1, String pSeedString2, IntPtr pOutID);

		/// <summary>
		/// Returns the native write result, or 0 if building the ID or setting the output info
		/// returns false, or if anything throws.
		/// </summary>
		public static UInt32 _WritePAXFileSimple(IntPtr hDest, IntPtr pImg, UInt32 uWidth, UInt32 uHeight, UInt32 uBitsPerPixel, IntPtr pPal, String pPassword)
		{
			IntPtr pID=IntPtr.Zero;
			UInt32 uResult=0;
			const uint nSize=128;


			try
			{ 
				// Freed in the finally block on every path, including exceptions.
				pID=Marshal.AllocHGlobal((int)nSize);

				String sAppName=System.Reflection.Assembly.GetCallingAssembly().FullName;
				// `Substring` throws if the full name is shorter than 32 characters, and the catch
				// then turns that into a 0 result.
				sAppName=sAppName.Substring(0,32).Trim().PadRight(32,'\0');
				// Padding before `Substring` keeps a short user name from throwing. For example,
				// "bob" becomes "bob" plus 29 '\0' characters, and `Trim` leaves those in place
				// because '\0' is not whitespace.
				String sAuthor=System.Environment.UserName.PadRight(32,'\0');
				sAuthor=sAuthor.Substring(0,32).Trim();

				// The second seed is the current time as a Windows file-time tick count written in
				// decimal.
				if(IS3MakePAXID(sAuthor,System.DateTime.Now.ToFileTime().ToString(),pID))
				{
					if(IS3SetPAXOutputInfo(sAppName,sAuthor,pID))
					{
						uResult=
							PAX.IS3WritePAX(hDest, pImg, uWidth,uHeight,pPassword,enumPAXEncryption.Type3,uBitsPerPixel,pPal,0);
					}
				}

				return(uResult);

			}
			catch
			{
				return(0);
			}
			finally
			{
				if(pID!=IntPtr.Zero)
					Marshal.FreeHGlobal(pID);
			}




		}



		/// <summary>
		/// Marshalled as a 4-byte unsigned value in the write calls.
		/// </summary>
		public enum enumPAXEncryption:uint
		{ 
			Type1=1,
			Type2=2,
			Type3=3,
			Type4=4,
			Type5=5,
			Type6=6,
		}

	}
}
