using System;
using System.IO;

namespace Ralbevel.Tools
{
    /// <summary>
    /// File stream limited to maxFileLength bytes: a full file moves to path.1 (path.1 to path.2 …, maxFileCount backups)
    /// </summary>
    public class FileStreamWithBackup : FileStream
    {
        private readonly string fileName;
        private readonly long maxFileLength;
        private readonly int maxFileCount;

        public FileStreamWithBackup(string path, long maxFileLength, int maxFileCount, FileMode mode)
            : base(path, mode, FileAccess.Write, FileShare.Read)
        {
            this.fileName = path;
            this.maxFileLength = maxFileLength;
            this.maxFileCount = maxFileCount;
            CanSplitData = true;
        }

        /// <summary>
        /// true: a write may be split between the full file and the next one
        /// </summary>
        public bool CanSplitData { get; set; }

        public override void Write(byte[] array, int offset, int count)
        {
            int free = (int)Math.Max(0, maxFileLength - Length);
            if (count > free && CanSplitData)
            {
                base.Write(array, offset, free);
                offset += free;
                count -= free;
                BackupAndResetStream();
            }
            else if (count > free && Length > 0)
            {
                BackupAndResetStream();
            }
            base.Write(array, offset, count);
        }

        private void BackupAndResetStream()
        {
            Flush();
            for (int i = maxFileCount - 1; i > 0; i--)
            {
                if (File.Exists(fileName + "." + i))
                    File.Copy(fileName + "." + i, fileName + "." + (i + 1), true);
            }
            if (maxFileCount > 0)
                File.Copy(fileName, fileName + ".1", true);
            SetLength(0);
        }
    }
}
