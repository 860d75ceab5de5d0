/*
 * Unpacks a gzip-compressed tar archive into a folder. ExtractTarGz inflates the whole file into
 * memory and passes that buffer to ExtractTar. ExtractTar reads the 512-byte headers one at a
 * time, creates folders, writes regular files and seeks past other entry kinds. It stops at the
 * first empty name or short header. ReadFull fills a buffer across partial reads.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace EvviTo.API
{
    /// <summary>
    /// Unpacks the .tar.gz archives of large downloads.
    /// </summary>
    public static class Tar
    {
        public static void ExtractTarGz(string filename, string outputDir)
        {
            using (var stream = File.OpenRead(filename))
            using (var gzip = new GZipStream(stream, CompressionMode.Decompress))
            using (var ms = new MemoryStream())
            {
                // GZipStream cannot seek, and ExtractTar seeks past data and padding, so the
                // archive is first copied into a seekable MemoryStream that holds all of it.
                gzip.CopyTo(ms);
                // CopyTo leaves the position at the end; without this rewind the first header read
                // gets 0 bytes and nothing is extracted.
                ms.Seek(0, SeekOrigin.Begin);
                ExtractTar(ms, outputDir);
            }
        }

        public static void ExtractTar(Stream stream, string outputDir)
        {
            var header = new byte[512];
            while (true)
            {
                if (ReadFull(stream, header, 512) < 512) break;
                string name = Encoding.ASCII.GetString(header, 0, 100).Trim('\0', ' ');
                if (String.IsNullOrEmpty(name)) break;
                string sizeText = Encoding.ASCII.GetString(header, 124, 12).Trim('\0', ' ');
                // The size field is octal text, so "00000001750" gives 1000 bytes; text that is
                // not octal makes Convert throw and ends extraction.
                long size = String.IsNullOrEmpty(sizeText) ? 0 : Convert.ToInt64(sizeText, 8);
                char type = (char)header[156];
                string prefix = Encoding.ASCII.GetString(header, 345, 155).Trim('\0', ' ');
                if (!String.IsNullOrEmpty(prefix)) name = prefix + "/" + name;

                string output = Path.Combine(outputDir, name.Replace('/', Path.DirectorySeparatorChar));
                if (type == '5')
                {
                    Directory.CreateDirectory(output);
                }
                else if (type == '0' || type == '\0')
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(output));
                    var buf = new byte[size];
                    ReadFull(stream, buf, (int)size);
                    File.WriteAllBytes(output, buf);
                }
                else
                {
                    stream.Seek(size, SeekOrigin.Current);
                }
                // Entry data is padded to a multiple of 512: 1000 bytes leave 24 to skip, while
                // 1024 or 0 give 512 or 0 and the outer modulo turns both into 0.
                stream.Seek((512 - (size % 512)) % 512, SeekOrigin.Current);
            }
        }

        private static int ReadFull(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) break;
                read += n;
            }
            return read;
        }
    }
}
