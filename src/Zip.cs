/*
 * Compresses one file into a zip archive that holds a single entry named after the file, and
 * extracts archives with SharpZipLib. When the input is not an archive, extraction falls back to a
 * plain copy. Both methods open and close their own streams on each call and share no state, so
 * they can be called in any order.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace backup
{
    public class Zip
    {
        public Zip()
        {
        }

        // 파일 압축하기
        public void zip(string target, string dest)
        { // target = target file, dest = zip path
            try
            {
                Crc32 crc32 = new Crc32();

                // File.Create truncates any existing file at dest, so each call writes a fresh
                // archive rather than appending to one.
                ZipOutputStream zipoutputstream = new ZipOutputStream(File.Create(dest));
                // Level 6 lies in SharpZipLib's 0 to 9 range, between fastest and smallest.
                zipoutputstream.SetLevel(6);

                FileStream fileStream = File.OpenRead(target);

                // The whole file is read into one buffer sized to its length, so memory use grows
                // with the file, and a single Read call is relied on to fill the buffer.
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);

                ZipEntry entry = new ZipEntry(Path.GetFileName(target));
                entry.DateTime = DateTime.Now;
                entry.Size = fileStream.Length;

                fileStream.Close();

                // The CRC and size are set on the entry before PutNextEntry so that its header
                // carries them; for example, an empty file gives size 0 and CRC 0.
                crc32.Reset();
                crc32.Update(buffer);

                entry.Crc = crc32.Value;

                zipoutputstream.PutNextEntry(entry);

                zipoutputstream.Write(buffer, 0, buffer.Length);

                // Finish writes the central directory that zip readers use to locate entries.
                zipoutputstream.Finish();
                zipoutputstream.Close();
            }
            catch
            {
                throw;
            }
        }

        // 파일 압축풀기
        public void Unzip(string target, string dest)
        { // target = zip, dest = dest Folder
            try
            {
                ZipInputStream inputStream = new ZipInputStream(File.OpenRead(target));

                while (inputStream.GetNextEntry() != null)
                {
                    // Each entry is written to the dest path itself, not to a name taken from the
                    // entry, so with several entries the last one read ends up at dest.
                    string fname = dest;
                    string dir = Path.GetDirectoryName(fname);
                    string file = Path.GetFileName(fname);

                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    // Nothing is written when dest ends in a separator and so names no file.
                    if (file != String.Empty)
                    {
                        FileStream fileStream = File.Create(dest);

                        int noc;

                        // Data are copied in 2048-byte chunks until Read returns 0 at the end of
                        // the current entry.
                        byte[] data = new byte[2048];

                        while (true)
                        {
                            noc = inputStream.Read(data, 0, data.Length);

                            if (noc > 0)
                            {
                                fileStream.Write(data, 0, noc);
                            }
                            else
                            {
                                break;
                            }
                        }

                        fileStream.Close();
                    }
                }

                inputStream.Close();
            }
            catch (Exception e)
            {
                // A non-archive input makes SharpZipLib fail with this message, so the file is
                // copied over the destination as-is, as is a file too short to hold the header
                // signature that SharpZipLib reads first; any other error is thrown on to the caller.
                if (e.Message.Length > 28 && e.Message.Substring(0, 28) == "Wrong Local header signature"
                    || new FileInfo(target).Length < 4)
                {
                    // The true flag overwrites any existing file at dest.
                    File.Copy(target, dest, true);
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
