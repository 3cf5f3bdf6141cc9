using System;
using System.IO;
using System.IO.Compression;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// The output zip. Entries are kept in memory and the file is written only by
    /// <see cref="SaveArchive"/>, so a run that fails before it leaves no archive.
    /// </summary>
    public class OutputArchive : IDisposable
    {
        private readonly string _path;
        private readonly MemoryStream _buffer = new MemoryStream();
        private ZipArchive _archive;

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputArchive"/> class.
        /// </summary>
        /// <param name="path">zip file path</param>
        public OutputArchive(string path)
        {
            _path = path;
            _archive = new ZipArchive(_buffer, ZipArchiveMode.Create, true);
        }

        /// <summary>
        /// Adds an entry to the archive.
        /// </summary>
        /// <param name="content">entry content</param>
        /// <param name="entryName">entry path in the archive</param>
        public void AddFile(byte[] content, string entryName)
        {
            try
            {
                var entry = _archive.CreateEntry(entryName);
                using (var stream = entry.Open())
                {
                    stream.Write(content, 0, content.Length);
                }
            }
            catch (Exception ex)
            {
                throw new IOException(string.Format(Resources.Msg_Err_SaveEntryInZip, entryName, ex.Message), ex);
            }
        }

        /// <summary>
        /// Writes the archive to its path.
        /// </summary>
        public void SaveArchive()
        {
            try
            {
                _archive.Dispose();
                _archive = null;
            }
            catch (Exception ex)
            {
                throw new IOException(string.Format(Resources.Msg_Err_CreateZipFailed, ex.Message), ex);
            }

            try
            {
                File.WriteAllBytes(_path, _buffer.ToArray());
            }
            catch (Exception ex)
            {
                throw new IOException(string.Format(Resources.Msg_Err_SaveArchiveFailed, _path, ex.Message), ex);
            }
        }

        public void Dispose()
        {
            _archive?.Dispose();
            _archive = null;
            _buffer.Dispose();
        }
    }
}
