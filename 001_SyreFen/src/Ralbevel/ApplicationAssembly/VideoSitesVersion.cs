/*
 * Decides whether a newer build of an assembly in the global assembly cache is listed on a server.
 * A constructor picks the assembly name, file name and search key from a string table.
 * VersionCheck then reads the installed version, downloads a version listing, finds the line
 * holding the search key and compares both four-part versions field by field. Finding that line
 * also stores its update URL in sUpdateUrl, and results stay in public fields for callers to read
 * after VersionCheck.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.ApplicationAssembly
{
	public class VideoSitesVersion
	{
		/// <summary>
		/// Only ever set to true and never cleared, so once any call on an instance finds a newer
		/// version, later calls also return true.
		/// </summary>
		public bool bNewVersionFound;

		public string sServerVersion;

		public string sCurrentVersion;

		public string sUpdateUrl;

		/// <summary>
		/// These initializers match the Version1 values, so they stay in force for any version
		/// value the constructor does not handle.
		/// </summary>
		private string sVersionUrl = GetString(1350);

		private string sSearchKey = GetString(1450);

		private string sAssemblyname = GetString(1478);

		private string sFilename = GetString(1648);

		public string Assemblyname
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sAssemblyname;
			}
		}

		public string Filename
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sFilename;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private VideoSitesVersion()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public VideoSitesVersion(HDX4VIDEOSITESVERSION version)
		{
			if (version == HDX4VIDEOSITESVERSION.HDX4VideoSitesVersion1)
			{
				sAssemblyname = GetString(1478);
				sFilename = GetString(1648);
				sSearchKey = GetString(1450);
			}
			else if (version == HDX4VIDEOSITESVERSION.HDX4VideoSitesVersion3)
			{
				sAssemblyname = GetString(1688);
				sFilename = GetString(1910);
				sSearchKey = GetString(1952);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool VersionCheck()
		{
			// Both lookups run before the null checks, so the download happens even when the
			// installed version is missing.
			sCurrentVersion = GetCurrentVersion();
			sServerVersion = GetServerVersion();
			if (sCurrentVersion == null)
			{
				return false;
			}
			if (sServerVersion == null)
			{
				return false;
			}
			int currentMajor = 0;
			int currentMinor = 0;
			int currentBuild = 0;
			int currentRevision = 0;
			ParseVersion(sCurrentVersion, out currentMajor, out currentMinor, out currentBuild, out currentRevision);
			int serverMajor = 0;
			int serverMinor = 0;
			int serverBuild = 0;
			int serverRevision = 0;
			ParseVersion(sServerVersion, out serverMajor, out serverMinor, out serverBuild, out serverRevision);
			if (currentMajor < serverMajor)
			{
				bNewVersionFound = true;
			}
			else if (currentMajor == serverMajor)
			{
				if (currentMinor < serverMinor)
				{
					bNewVersionFound = true;
				}
				else if (currentMinor == serverMinor)
				{
					if (currentBuild < serverBuild)
					{
						bNewVersionFound = true;
					}
					else if (currentBuild == serverBuild && currentRevision < serverRevision)
					{
						bNewVersionFound = true;
					}
				}
			}
			return bNewVersionFound;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetCurrentVersion()
		{
			string result = AppHelper.GetGACVersion(sAssemblyname).ToString();
			if (string.IsNullOrEmpty(result))
			{
				result = GetString(1980);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetServerVersion()
		{
			string result = new Version(0, 0, 0, 0).ToString();
			string text = DownloadVersionFile();
			if (text == null)
			{
				return null;
			}
			using (StringReader reader = new StringReader(text))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Every matching line overwrites the result and URL, so the last match wins.
					if (line.Contains(sSearchKey))
					{
						string separator = GetString(1998);
						// The text after the first separator starts with the version, then the
						// URL, each closed by the same separator.
						string entry = line.Remove(0, line.IndexOf(separator) + 1);
						result = entry.Remove(entry.IndexOf(separator));
						string url = entry;
						url = url.Remove(0, url.IndexOf(separator) + 1);
						url = url.Remove(url.IndexOf(separator));
						sUpdateUrl = url;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string DownloadVersionFile()
		{
			WebClient webClient = new WebClient();
			string result = null;
			try
			{
				// Any download error yields null, which VersionCheck treats as no update.
				result = webClient.DownloadString(sVersionUrl);
			}
			catch
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseVersion(string version, out int major, out int minor, out int build, out int revision)
		{
			major = 0;
			minor = 0;
			build = 0;
			revision = 0;
			// Counts the fields: ',' or '.' moves to the next one, fields past the fourth are
			// ignored and missing ones stay 0, so "2,5" gives 2, 5, 0, 0.
			int part = 1;
			string digits = null;
			for (int i = 0; i < version.Length; i++)
			{
				if (version[i] == ',' || version[i] == '.')
				{
					part++;
					digits = null;
					continue;
				}
				if (part == 1)
				{
					// The digits so far are parsed again after each character, so "12" sets major
					// to 1 and then 12.
					digits += version[i].ToString();
					major = Convert.ToInt32(digits, 10);
				}
				if (part == 2)
				{
					digits += version[i].ToString();
					minor = Convert.ToInt32(digits, 10);
				}
				if (part == 3)
				{
					digits += version[i].ToString();
					build = Convert.ToInt32(digits, 10);
				}
				if (part == 4)
				{
					digits += version[i].ToString();
					revision = Convert.ToInt32(digits, 10);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetString(int id)
		{
			return Photomizer3.Resources.StringTable.Get(id);
		}
	}
}
