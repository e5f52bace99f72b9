/*
 * Limits a shell folder browser to folders: ShouldShow accepts every item, and GetEnumFlags asks
 * the shell to enumerate only folders.
 */
namespace Photomizer3.FolderBrowsing
{
	using System;
	using Ralbevel.Util;
	using System.Runtime.CompilerServices;

	internal class FolderOnlyFilter : Ralbevel.Util.IFolderFilter
	{
		private const int S_OK = 0;
		private const uint SHCONTF_FOLDERS = 0x20;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ShouldShow(Object psf, IntPtr pidlFolder, IntPtr pidlItem)
		{
			return S_OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetEnumFlags(Object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags)
		{
			// With enumeration limited to folders, ShouldShow needs no check of its own on each
			// item.
			pgrfFlags = SHCONTF_FOLDERS;
			return S_OK;
		}
	}
}
