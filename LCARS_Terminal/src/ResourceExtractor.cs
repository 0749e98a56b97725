/*
 * Reads a localized string from a resource reference of the form path,-id: it loads the named
 * library, reads the string with that id through LoadString, then frees the library in the finally
 * block. Any failure is swallowed, leaving strLocalized null; dllPath is set once the path is
 * parsed.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace LCARS_Terminal
{
	public abstract class ResourceExtractor
	{
		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryA", SetLastError = true, CharSet = CharSet.Ansi)]
		static extern IntPtr LoadLibrary(string lpLibFileName);

		[DllImport("User32.dll", EntryPoint = "LoadString", SetLastError = true, CharSet = CharSet.Ansi)]
		static extern int LoadString(IntPtr hInstance, int uID, StringBuilder lpBuffer, int nBufferMax);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true, CharSet = CharSet.Ansi)]
		static extern int FreeLibrary(IntPtr hLibModule);

		public static void GetResourceString(string strRegistryResourcePath,
			out string strLocalized, out string dllPath)
		{
			IntPtr hInstance = IntPtr.Zero;
			strLocalized = null;
			dllPath = null;

			try
			{
				// One level up from the system folder, the Windows folder; "@%SystemRoot%\" in the
				// path is replaced by this folder.
				string dllFolder = Path.GetFullPath(Environment.SystemDirectory + @"\..\");

				// Load the dll library
				string[] parts = strRegistryResourcePath.Split(new char[] { ',', '#' });
				dllPath = parts[0].Replace("@%SystemRoot%\\", dllFolder);
				// Splitting on ',' and '#' makes parts[1] the id after the comma, so ",-123" gives
				// "-123", negated to 123; a missing or non-numeric id throws, is caught, and
				// leaves strLocalized null.
				int iStringId = -Convert.ToInt32(parts[1]);
				hInstance = LoadLibrary(dllPath);

				if (hInstance != IntPtr.Zero)
				{
					strLocalized = getStringResource(hInstance, iStringId);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Unload loaded dll
				if (hInstance != IntPtr.Zero)
					FreeLibrary(hInstance);
			}
		}

		private static string getStringResource(IntPtr hInstance, int iStringId)
		{
			StringBuilder sb = new StringBuilder(255);
			LoadString(hInstance, iStringId, sb, sb.Capacity + 1);
			return sb.ToString();
		}
	}
}
