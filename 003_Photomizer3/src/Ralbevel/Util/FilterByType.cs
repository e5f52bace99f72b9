namespace Ralbevel.Util
{
	using System;
	using Ralbevel.Util;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.IO;
	using System.Runtime.InteropServices.ComTypes;

	// A constant string Guid is required for COM registration.
	[Guid("3766C955-DA6F-4fbc-AD36-311E342EF180"), ComVisible(true)]
	public class FilterByType : IFolderFilter
	{
		private const int S_OK = 0;
		private const int S_FALSE = 1;
		private const uint SHGDN_FORPARSING = 0x8000;
		private const uint SFGAO_FILESYSTEM = 0x40000000;

		public DriveType[] ValidDriveTypes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ShouldShow(Object psf, IntPtr pidlFolder, IntPtr pidlItem)
		{
			DriveInfo driveInfo = null;
			String driveName;
			IShellFolder isf = null;
			ShellApi.STRRET str = new ShellApi.STRRET();
			IntPtr[] pidl = null;
			uint uAttr;

			// Get the parsing name of the item.
			isf = (IShellFolder)psf;
			isf.GetDisplayNameOf(pidlItem, SHGDN_FORPARSING, out str);
			ShellApi.StrRetToBSTR(ref str, new IntPtr(0), out driveName);

			// Get a pointer to the item's IDList.
			pidl = new IntPtr[1];
			pidl[0] = pidlItem;

			// Check to see whether the item is part of the file system.
			uAttr = SFGAO_FILESYSTEM;
			// uAttr is both input and output: it asks only for the SFGAO_FILESYSTEM attribute and
			// comes back holding it if set.
			var res = isf.GetAttributesOf(1, pidl, ref uAttr);

			// Hide items that are not part of the file system.
			if ((uAttr & SFGAO_FILESYSTEM) != SFGAO_FILESYSTEM)
				return S_FALSE;

			// Show the item if it's on a valid drive type.
			for (var x = 0; x < ValidDriveTypes.Length; x++)
			{
				// The DriveInfo is built once, on the first pass, from the item's parsing name; an
				// empty ValidDriveTypes never creates it.
				if (driveInfo == null)
					driveInfo = new DriveInfo(driveName);
				if (driveInfo.DriveType == ValidDriveTypes[x])
					return S_OK;
			}

			// Reached when no drive type matches, including when ValidDriveTypes is empty, so the
			// item is hidden.
			return S_FALSE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetEnumFlags(Object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags)
		{
			pgrfFlags = 0;
			return 0;
		}
	}
}
