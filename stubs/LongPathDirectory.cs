// Stand-in for the maker's Utilities library (LongPathDirectory); not the real library.
using System;
using System.IO;
using System.Threading;

namespace PELTELOR.ElreVia.Utilities
{
	public static class LongPathDirectory
	{
		/// <summary>
		/// Deletes what the folder holds and, with bDeleteDirectory, the folder itself; a file or
		/// folder that is still in use is tried again, nTries times in all.
		/// </summary>
		public static void DeleteStubbornly(string stPath, bool bRecursive, bool bClearReadOnly, bool bDeleteDirectory, bool bIgnoreMissing, int nTries)
		{
			DirectoryInfo directory = new DirectoryInfo(stPath);
			if (!directory.Exists)
			{
				if (bIgnoreMissing)
				{
					return;
				}
				throw new DirectoryNotFoundException(string.Format("Directory <{0}> doesn't exist", stPath));
			}
			for (int nTry = 1; ; ++nTry)
			{
				try
				{
					if (bClearReadOnly)
					{
						foreach (FileSystemInfo info in directory.EnumerateFileSystemInfos("*", bRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
						{
							info.Attributes &= ~FileAttributes.ReadOnly;
						}
					}
					if (bDeleteDirectory)
					{
						directory.Delete(bRecursive);
						return;
					}
					foreach (FileInfo file in directory.GetFiles())
					{
						file.Delete();
					}
					foreach (DirectoryInfo subDirectory in directory.GetDirectories())
					{
						subDirectory.Delete(bRecursive);
					}
					return;
				}
				catch (Exception ex) when ((ex is IOException || ex is UnauthorizedAccessException) && nTry < nTries)
				{
					Thread.Sleep(100);
				}
			}
		}
	}
}
