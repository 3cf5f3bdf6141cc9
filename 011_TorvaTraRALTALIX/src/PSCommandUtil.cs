using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Language;
using System.Management.Automation.Runspaces;
using IEnumerablePSObject = System.Collections.Generic.IEnumerable<System.Management.Automation.PSObject>;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Powershell command utilitiy.
    /// </summary>
    public static class PSCommandUtil
    {
        #region Fields
        /// <summary>
        /// Escaped character of Path Selection Expression
        /// </summary>
        public const string EscapeCharactor = "`";

        /// <summary>
        /// Escape target charcter of Path Selection Expression
        /// </summary>
        public static readonly string[] EscapeTargets = new string[] { "[", "]" };

        /// <summary>
        /// List of installed module
        /// </summary>
        internal static Dictionary<string, bool> InstalledModules = new Dictionary<string, bool>();

        /// <summary>
        /// Gets or sets OutputArchive instance for saving files which is used when powershell command is ran.
        /// </summary>
        internal static OutputArchive SaveDestArchive = null;

        /// <summary>
        /// Gets or sets Runspace instance for running powershell command.
        /// </summary>
        internal static Runspace PSRunspace = null;
        #endregion // Fields

        #region Public Methods
        /// <summary>
        /// Return the specified module exists or not.
        /// </summary>
        /// <param name="name">a module name</param>
        /// <param name="path">a archive path to save the executed command result</param>
        /// <returns><c>true</c> then the specified module exists; <c>false</c> then does not exist</returns>
        public static bool ExistsModule(string name, string path = null)
        {
            // A null or empty name is reported as absent without running PowerShell and is never
            // cached.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            bool exists = false;
            // Results are cached for the process lifetime, so each name is queried at most once.
            // Keys use the default comparer, so "Foo" and "foo" are cached and queried separately.
            if (InstalledModules.TryGetValue(name, out exists))
            {
                return exists;
            }

            // The name is escaped for a single-quoted PowerShell string so a quote in it cannot
            // end the literal.
            var results = GetCmdResultData("Get-Module -ListAvailable -Name '" + CodeGeneration.EscapeSingleQuotedStringContent(name) + "'", path);
            if ((results != null) && results.Any())
            {
                exists = true;
            }

            // This is reached only after a cache miss, so the key is not yet present when Add
            // runs.
            InstalledModules.Add(name, exists);
            return exists;
        }

        /// <summary>
        /// Executes the specified powershell command to get the first result.
        /// </summary>
        /// <param name="cmd">a powershell command</param>
        /// <param name="path">a archive path to save the executed command result</param>
        /// <returns>the first result</returns>
        public static object GetCmdResultSingleData(string cmd, string path = null)
        {
            var results = GetCmdResultData(cmd, path);
            if ((results == null) || !results.Any())
            {
                return null;
            }
            return results[0];
        }

        /// <summary>
        /// Executes the specified powershell command to get the result list.
        /// </summary>
        /// <param name="cmd">a powershell command</param>
        /// <param name="path">path a archive path to save the executed command result</param>
        /// <returns>the result list</returns>
        public static IReadOnlyList<object> GetCmdResultData(string cmd, string path)
        {
            var datas = new List<object>();
            if (string.IsNullOrEmpty(cmd))
            {
                return datas;
            }

            var result = ExecuteCommand(cmd, path);
            if (result == null)
            {
                return datas;
            }

            // A collection of PSObject is unwrapped to the base objects. Any other non-null result
            // is returned as a single item.
            if (typeof(IEnumerablePSObject).IsAssignableFrom(result.GetType()))
            {
                foreach (PSObject value in result as System.Collections.IEnumerable)
                {
                    datas.Add(value.BaseObject);
                }
            }
            else
            {
                datas.Add(result);
            }

            return datas;
        }

        /// <summary>
        /// Executes the specified powershell command.
        /// </summary>
        /// <param name="cmd">a powershell command</param>
        /// <param name="path">a archive path to save the executed command result</param>
        /// <returns>Execution result</returns>
        public static object ExecuteCommand(string cmd, string path)
        {
            // Unlike GetCmdResultData, an empty command is an error here, not an empty result.
            if (string.IsNullOrEmpty(cmd))
            {
                throw new PowershellCommandException(Properties.Resources.Msg_Err_SpecifiedCmdIsNullOrEmpty);
            }

            PowerShell spCmd;
            // The shared runspace is read once into a local so a concurrent reset of PSRunspace
            // cannot change it between the null check and its use.
            var spRunspace = PSRunspace;
            if (spRunspace == null)
            {
                spCmd = PowerShell.Create(RunspaceMode.NewRunspace);
            }
            else
            {
                spCmd = PowerShell.Create();
                spCmd.Runspace = spRunspace;
            }
            using (spCmd)
            {
                // The script runs in a local scope, so variables it defines do not persist in a
                // shared runspace.
                spCmd.AddScript(cmd, true);
                var cmdResult = spCmd.Invoke();
                if (!spCmd.HadErrors)
                {
                    var archive = SaveDestArchive;
                    // Output is archived only when the command had no errors and both an archive
                    // and a path are set. Items are joined by their ToString text with CRLF.
                    if ((archive != null) && !string.IsNullOrEmpty(path))
                    {
                        var text = string.Join("\r\n", cmdResult);
                        archive.AddFile(EncryptUtil.GetTextContents(text), path);
                    }

                    return cmdResult;
                }

                // The failing command text is included in the message, followed by each non-empty
                // error message on its own line.
                var msg = Properties.Resources.Msg_Err_PowerShellCommandFailed + " (" + cmd + ")";
                var errorStreams = spCmd.Streams?.Error;
                if (errorStreams != null)
                {
                    foreach (var error in errorStreams)
                    {
                        var errMsg = error.Exception?.Message;
                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            msg += "\r\n" + errMsg;
                        }
                    }
                }

                throw new PowershellCommandException(msg);
            }
        }

        /// <summary>
        /// Convert to Path Selection Expression string from the specified string.
        /// </summary>
        /// <param name="value">a original string</param>
        /// <returns>converted Path Selection Expression string</returns>
        public static string EscapePathString(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // The backtick is doubled before the other targets are escaped, so the backticks added
            // for brackets are not doubled again. For example, "a[1]`" becomes "a`[1`]``".
            var result = value.Replace(EscapeCharactor, EscapeCharactor + EscapeCharactor);
            foreach (var target in EscapeTargets)
            {
                result = result.Replace(target, EscapeCharactor + target);
            }

            return result;
        }
        #endregion Public Methods
    }
}
