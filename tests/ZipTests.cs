/*
 * Checks Zip against files in a fresh temporary folder: zipping gives one entry named after the
 * source, unzipping restores content into new folders, a truncated archive throws, non-archive
 * input is copied unchanged, and a missing source throws.
 */
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace backup
{
    public class ZipTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ZipHoldsOneEntryNamedAfterTheFile()
        {
            string zipPath = Path.Combine(dir, "a.zip");
            new Zip().zip(Write("a.txt", "hello"), zipPath);

            using (ZipFile archive = new ZipFile(zipPath))
            {
                Assert.Equal(1, archive.Count);
                Assert.Equal("a.txt", archive[0].Name);
                Assert.Equal("hello", new StreamReader(archive.GetInputStream(archive[0])).ReadToEnd());
            }
        }

        [Fact]
        public void UnzipRestoresIntoANewFolder()
        {
            string zipPath = Path.Combine(dir, "a.zip");
            // Both folder levels are new, so this shows Unzip creating them.
            string dest = Path.Combine(dir, "new", "dir", "a.txt");
            new Zip().zip(Write("a.txt", "hello"), zipPath);

            new Zip().Unzip(zipPath, dest);

            Assert.Equal("hello", File.ReadAllText(dest));
        }

        [Fact]
        public void UnzipOfACutArchiveThrows()
        {
            string zipPath = Path.Combine(dir, "a.zip");
            new Zip().zip(Write("a.txt", "hello"), zipPath);
            // Keeps only the first 40 bytes, so the file still begins like an archive but lacks
            // its end.
            File.WriteAllBytes(zipPath, File.ReadAllBytes(zipPath)[..40]);

            Assert.ThrowsAny<SharpZipBaseException>(() => new Zip().Unzip(zipPath, Path.Combine(dir, "cut.txt")));
        }

        [Fact]
        public void UnzipCopiesAFileThatIsNoArchive()
        {
            string dest = Path.Combine(dir, "copy.txt");

            new Zip().Unzip(Write("plain.txt", "not a zip"), dest);

            Assert.Equal("not a zip", File.ReadAllText(dest));

            // An empty input is copied too, replacing the earlier copy with an empty file.
            new Zip().Unzip(Write("empty.txt", ""), dest);

            Assert.Equal("", File.ReadAllText(dest));
        }

        [Fact]
        public void ZipOfAMissingFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => new Zip().zip(Path.Combine(dir, "missing.txt"), Path.Combine(dir, "m.zip")));
        }
    }
}
