/*
 * Runs an external program, or a command through the command interpreter, and captures standard
 * output and standard error line by line through asynchronous events. It waits up to a timeout in
 * milliseconds. A timeout raises TimeoutException, and any standard error text raises
 * ExternalProgramException. Otherwise the joined standard output is returned. Both CmdExecute
 * overloads end in Execute.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Text;

using TorvaTra.RALTALIX.Properties;

#endregion

namespace TorvaTra.RALTALIX.Util
{
    public static class ProcessUtil
    {
        #region Constants

        private static Encoding OutputEncoding = new UTF8Encoding(false);
        /// <summary>
        /// /Q turns echo off and /C runs the quoted command, then terminates the shell.
        /// </summary>
        private const string CmdParameter = "/Q /C \"{0}\"";

        #endregion

        public static string CmdExecute(string cmd, string timeout)
        {
            // Text that is not an integer falls back to 1000 × 60 × 30 = 1,800,000 ms. "5000"
            // parses to a 5-second limit.
            if (!int.TryParse(timeout, out var parsedTimeout))
            {
                parsedTimeout = 1000 * 60 * 30; /* default setting 30mins */
            }

            return CmdExecute(cmd, parsedTimeout);
        }

        public static string CmdExecute(string cmd, int timeout)
        {
            if (cmd == null)
            {
                // Frame 0 is this method, so its name is filled into the error message.
                StackTrace trace = new StackTrace();
                StackFrame frame = trace.GetFrame(0);

                throw new ArgumentNullException(
                    string.Format(Resources.Msg_Err_NullParameter, frame.GetMethod().Name, "cmd"));
            }

            // The shell strips only the outer quotes that CmdParameter wraps around the command, so
            // the command's own quotes pass through unchanged.
            var parameters = string.Format(CmdParameter, cmd);

            // ComSpec names the command interpreter; Execute expands any variables in that path.
            return Execute(Environment.GetEnvironmentVariable("ComSpec"), parameters, timeout);
        }

        public static string Execute(string path, string pargs, int timeout)
        {
            // Expands %VAR% references, so paths such as "%SystemRoot%\..." work. The unexpanded
            // path appears in the timeout message.
            var targetPath = Environment.ExpandEnvironmentVariables(path);

            // Each handler prepends a newline to every line it receives. The leading newline is
            // stripped once at the end.
            StringBuilder sb = new StringBuilder();
            StringBuilder error = new StringBuilder();

            using (Process proc = new Process())
            {
                // Recorded so the finally block kills only a process that actually started.
                var started = false;
                try
                {
                    proc.StartInfo.FileName = targetPath;
                    proc.StartInfo.Arguments = pargs;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.RedirectStandardError = true;
                    proc.StartInfo.RedirectStandardInput = false;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.UseShellExecute = false;
                    proc.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            return;
                        }

                        sb.Append(Environment.NewLine + e.Data);
                    };
                    proc.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            return;
                        }

                        error.Append(Environment.NewLine + e.Data);
                    };

                    // If Start throws, for example because the file is missing, the general catch
                    // wraps it with the target path.
                    started = proc.Start();

                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();

                    // -1 waits without limit; another negative timeout throws inside the try and
                    // is wrapped as ExternalProgramException.
                    if (proc.WaitForExit(timeout) == false)
                    {
                        string msg = string.Format(Resources.Msg_Err_ProcessTimeout, timeout, path);
                        throw new TimeoutException(msg);
                    }

                    // After the timed wait succeeds, the parameterless wait also waits for the
                    // asynchronous output and error events to finish. Without it, trailing lines
                    // could still be missing from the builders.
                    proc.WaitForExit();

                    // Any text on standard error counts as failure, even if the process exits
                    // normally. The exit code is never examined.
                    if (error.Length > 0)
                    {
                        error.Remove(0, Environment.NewLine.Length);
                        string msg = string.Format(Resources.Msg_Err_ProccessError, targetPath) + "\r\n" +
                                     error.ToString();
                        throw new ExternalProgramException(msg);
                    }

                    var result = string.Empty;
                    if (sb.Length > 0)
                    {
                        /* remove first NewLine */
                        sb.Remove(0, Environment.NewLine.Length);
                        // Doubled carriage returns are collapsed, so "a\r\r\nb" becomes "a\r\nb".
                        result = sb.ToString().Replace("\r\r\n", "\r\n");
                    }

                    return result;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (ExternalProgramException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Resources.Msg_Err_ProccessError, targetPath);
                    throw new ExternalProgramException(msg, ex);
                }
                finally
                {
                    // Runs on every path, so a process that timed out is killed rather than left
                    // running; a process that never started has nothing to kill.
                    if (started && !proc.HasExited)
                    {
                        proc.Kill();
                    }
                }
            }
        }
    }
}
