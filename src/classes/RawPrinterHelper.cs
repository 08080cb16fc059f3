using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Facilities.classes
{
    public class RawPrinterHelper
	{
		// Structure and API declarions:
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
			public class DOCINFOA
			{
				[MarshalAs(UnmanagedType.LPStr)] public string pDocName;
				[MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
				[MarshalAs(UnmanagedType.LPStr)] public string pDataType;
			}
		#region Dll Imports

		/// <summary>
		/// The ANSI entry point is used, and the printer name is marshalled as LPStr to match it.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="OpenPrinterA", SetLastError=true, CharSet=CharSet.Unicode, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd); // IntPtr

		[DllImport("winspool.Drv", EntryPoint="ClosePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool ClosePrinter(IntPtr hPrinter);

		[DllImport("winspool.Drv", EntryPoint="StartDocPrinterA", SetLastError=true, CharSet=CharSet.Unicode, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

		[DllImport("winspool.Drv", EntryPoint="EndDocPrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndDocPrinter(IntPtr hPrinter);

		[DllImport("winspool.Drv", EntryPoint="StartPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartPagePrinter(IntPtr hPrinter);

		[DllImport("winspool.Drv", EntryPoint="EndPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndPagePrinter(IntPtr hPrinter);

		[DllImport("winspool.Drv", EntryPoint="WritePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten); // IntPtr

		#endregion

		// SendBytesToPrinter()
		// When the function is given a printer name and an unmanaged array
		// of bytes, the function sends those bytes to the print queue.
		// Returns true on success, false on failure.
		public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
		{
			Int32 dwError = 0, dwWritten = 0;
			IntPtr hPrinter = new IntPtr(0);
			DOCINFOA di = new DOCINFOA();
			bool bSuccess = false; // Assume failure.
			
			// Open the printer.
			if( OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero) )
			{

				// Fill in the structure with info about this "document."
				di.pDocName = "RAW Document";
				// The RAW data type makes the spooler pass the bytes to the printer unchanged.
				di.pDataType = "RAW";
				// Start a document.
				if( StartDocPrinter(hPrinter, 1, di) )
				{
					// Start a page.
					if( StartPagePrinter(hPrinter) )
					{
						// Write your bytes.
						bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
						EndPagePrinter(hPrinter);
					}
					EndDocPrinter(hPrinter);
				}
				ClosePrinter(hPrinter);
			}
			if( bSuccess != true)
			{
				dwError = Marshal.GetLastWin32Error();
			}
			
			return bSuccess;
		}

		// SendFileToPrinter()
		// When the function is given a file name and a printer name,
		// the function reads the contents of the file and sends the
		// contents to the printer.

		// Presumes that the file contains printer-ready data.
		// Shows how to use the SendBytesToPrinter function.
		// Returns true on success, false on failure.
		public static bool SendFileToPrinter(string szPrinterName, string szFileName)
		{
			// Open the file.
			FileStream fs = new FileStream(szFileName, FileMode.Open);
			// Create a BinaryReader on the file.
			BinaryReader br = new BinaryReader(fs);

			Byte[] bytes = new Byte[fs.Length];
			bool success = false;
			// Unmanaged pointer.
			IntPtr ptrUnmanagedBytes = new IntPtr(0);
			// Convert.ToInt32 throws OverflowException for files larger than Int32.MaxValue bytes.
			int nLength = Convert.ToInt32(fs.Length);
			// Read contents of the file into the array.
			bytes = br.ReadBytes( nLength );
			// Allocate some unmanaged memory for those bytes.
			ptrUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);
			// Copy the managed byte array into the unmanaged array.
			Marshal.Copy(bytes, 0, ptrUnmanagedBytes, nLength);
			// Send the unmanaged bytes to the printer.
			success = SendBytesToPrinter(szPrinterName, ptrUnmanagedBytes, nLength);
			// Free the unmanaged memory that you allocated earlier.
			Marshal.FreeCoTaskMem(ptrUnmanagedBytes);
			fs.Close();
			fs.Dispose();
			return success;
		}

		public static bool SendStringToPrinter(string szPrinterName, string szString)
		{
			IntPtr pBytes;
			Int32 dwCount;
			// How many characters are in the string?
			dwCount = szString.Length;
			// Assume that the printer is expecting ANSI text, and then convert
			// the string to ANSI text.
			pBytes = Marshal.StringToCoTaskMemAnsi(szString);

            // Send the converted ANSI string to the printer.
            bool bSuccess = SendBytesToPrinter(szPrinterName, pBytes, dwCount);
			Marshal.FreeCoTaskMem(pBytes);
			return bSuccess;
		}

		/// <summary>
		/// The byte count comes from the encoded bytes, not from the character count. For example,
		/// "ção" is 5 bytes in UTF-8.
		/// </summary>
		public static void SendStringToPrinter(string printerName, string value, System.Text.Encoding encoding)
		{
			var bytes = encoding.GetBytes(value);
			var pUnmanagedBytes = Marshal.AllocHGlobal(bytes.Length);
			Marshal.Copy(bytes, 0, pUnmanagedBytes, bytes.Length);
			
			SendBytesToPrinter(printerName, pUnmanagedBytes, bytes.Length);
			
			// The send is synchronous, so the unmanaged copy can be freed once it returns.
			Marshal.FreeHGlobal(pUnmanagedBytes);
		}
	}
}
