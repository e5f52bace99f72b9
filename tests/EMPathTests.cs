using System.IO;
using Ralbevel.ApplicationUtils;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class EMPathTests
    {
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm3-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void FreePathIsKept()
        {
            string path = Path.Combine(NewFolder(), "photo.jpg");
            Assert.Equal(path, EMPath.GetUniqueFilePath(path));
        }

        [Fact]
        public void ExistingFileGetsNextCounter()
        {
            string folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "photo.jpg"), "");
            File.WriteAllText(Path.Combine(folder, "photo(1).jpg"), "");
            Assert.Equal(Path.Combine(folder, "photo(2).jpg"), EMPath.GetUniqueFilePath(Path.Combine(folder, "photo.jpg")));
        }

        [Fact]
        public void NumberedFileCountsOnFromItsNumber()
        {
            string folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "photo(3).jpg"), "");
            Assert.Equal(Path.Combine(folder, "photo(4).jpg"), EMPath.GetUniqueFilePath(Path.Combine(folder, "photo(3).jpg")));
        }
    }
}
