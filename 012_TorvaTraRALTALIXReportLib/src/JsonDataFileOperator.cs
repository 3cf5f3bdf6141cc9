/*
 * Loads a JSON array file into an in-memory List<T> and writes that list back out. Import replaces
 * the held list with the file's contents, and Export serializes whatever list is held at that
 * moment. Data hands out the same list instance, so changes callers make to it are what Export
 * writes. Dispose clears and drops the list.
 */
using TorvaTra.RALTALIXReportLib.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace TorvaTra.RALTALIXReportLib
{
    public class JsonDataFileOperator<T> : IDisposable
    {
        /// <summary>
        /// Null until Import succeeds, and null again after Dispose.
        /// </summary>
        protected List<T> _data;
        public List<T> Data => _data;

        public JsonDataFileOperator() { }

        public void Export(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), Resources.Msg_Err_ExportPathIsNullOrEmpty);
            }

            // File.Create truncates an existing file, so when _data is null the result is a
            // zero-byte file rather than JSON "null".
            using (var fileStream = File.Create(path))
            {
                fileStream.Position = 0;
                if (_data != null)
                {
                    var bytes = JsonSerializer.SerializeToUtf8Bytes(_data, new JsonSerializerOptions() { WriteIndented = true, Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) });
                    fileStream.Write(bytes, 0, bytes.Length);
                }
                fileStream.Flush();
            }
        }

        public void Import(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), Resources.Msg_Err_ImportPathIsNullOrEmpty);
            }

            // Checked up front so the exception message can carry the path.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(Resources.Msg_Err_JsonDataFileNotFound + " (" + path + ")");

            }

            using (var fileStream = File.OpenRead(path))
            {
                fileStream.Position = 0;
                // The whole file goes into one buffer sized from the stream length, and the
                // deserializer reads those UTF-8 bytes directly.
                byte[] fileContent= new byte[fileStream.Length];
                fileStream.Read(fileContent, 0, fileContent.Length);
                // Overwrites any earlier list; a file containing JSON null leaves _data null.
                _data = JsonSerializer.Deserialize<List<T>>(fileContent, new JsonSerializerOptions() { WriteIndented = true, Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) });
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only the managed list is released, and only on an explicit Dispose, not from the
                // finalizer.
                if (disposing && _data != null)
                {
                    _data.Clear();
                    _data = null;
                }

                disposedValue = true;
            }
        }

        ~JsonDataFileOperator()
        {
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
