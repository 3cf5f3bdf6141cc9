/*
 * Runs gpresult.exe through ProcessUtil.Execute and returns either its verbose computer-scope text
 * or an XML report as a string. Both methods reject, with ArgumentException, a timeout string that
 * does not parse as an integer. For XML, the tool writes to a fixed temp file, which is loaded,
 * re-saved to memory and deleted.
 */
using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.Policy
{
    /// <summary>
    /// グループポリシー結果収集クラス
    /// </summary>
    public static class GPResult
    {
        private const string GPResultLocation = "gpresult.exe";
        private const string CmdGPResultParameter = "/V /SCOPE COMPUTER";
        /// <summary>
        /// The quotes keep a temp path containing spaces as one argument, and /f lets gpresult
        /// overwrite an existing file.
        /// </summary>
        private const string CmdGPXmlResultParameter = "/X \"{0}\" /f";
        
        /// <summary>
        /// グループポリシー結果（テキスト）を返す
        /// </summary>
        /// <param name="timeoutStr">プロセスタイムアウト</param>
        /// <returns>グループポリシー結果</returns>
        public static string GetResult(string timeoutStr)
        {
            int timeout;
            // Null, empty, non-numeric or out-of-range text, such as "30s" or "5000000000", fails
            // here.
            if (!int.TryParse(timeoutStr, out timeout))
            {
                var message = string.Format(Resources.Msg_Err_InvalidParameter, timeoutStr);
                throw new ArgumentException(message);
            }
            
            return ProcessUtil.Execute(GPResultLocation, CmdGPResultParameter, timeout);
        }

        /// <summary>
        /// グループポリシー結果（XML）を返す
        /// </summary>
        /// <param name="timeoutStr">プロセスタイムアウト</param>
        /// <returns>グループポリシー結果</returns>
        public static string GetXmlResult(string timeoutStr)
        {
            int timeout;
            if (!int.TryParse(timeoutStr, out timeout))
            {
                var message = string.Format(Resources.Msg_Err_InvalidParameter, timeoutStr);
                throw new ArgumentException(message);
            }

            var tempFile = Path.Combine(Path.GetTempPath(), "torvatra.gpresult.xml");
            MemoryStream outMs = new MemoryStream();
            try
            {
                string parameter = string.Format(CmdGPXmlResultParameter, tempFile);
                ProcessUtil.Execute(GPResultLocation, parameter, timeout);
                XDocument xml = XDocument.Load(tempFile);
                // Setting the declaration's encoding makes Save write UTF-8 bytes into the stream.
                xml.Declaration.Encoding = "UTF-8";
                xml.Save(outMs, SaveOptions.None);

                // Streamからテキスト変換
                string retXml = null;
                outMs.Position = 0;
                // The reader's byte-order-mark detection takes precedence over _encoding when the
                // saved bytes begin with a mark.
                using (StreamReader sr = new StreamReader(outMs, _encoding))
                {
                    retXml = sr.ReadToEnd();
                }
                // Disposing the reader also closed the stream, so clearing the variable stops the
                // finally block from disposing it a second time. A failure before this point
                // leaves the stream for finally to dispose.
                outMs = null;
                return retXml;
            }
            catch
            {
                throw;
            }
            finally
            {
                if(File.Exists(tempFile)) { File.Delete(tempFile); }
                if(outMs != null)
                {
                    outMs.Dispose();
                    outMs = null;
                }
            }
        }
        private static Encoding _encoding = Encoding.Unicode;
    }
}
