/*
 * Runs an external program with redirected output and returns its standard output as a string.
 * Execute runs a program directly, while CmdExecute wraps a command line for the interpreter named
 * by ComSpec and passes it to Execute. Standard-error text, a timeout or a start failure is turned
 * into an exception, and a still-running process is killed before Execute returns or throws.
 */
using System;
using System.Diagnostics;
using System.Text;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Properties;

namespace TorvaTra.RALTALIX.Generator.Core
{
    public static class ProcessUtil
    {
        /// <summary>
        /// Interpreter switches: /Q turns echo off, /D skips AutoRun commands and /V:ON enables
        /// delayed expansion with !var!. /S with /C strips the outer quotes added here, runs the
        /// command, then exits.
        /// </summary>
        private const string CmdParameter = @"/Q /D /V:ON /S /C ""{0}""";

        public static string CmdExecute( string cmd, int timeout = -1 )
        {
            // A null or empty command starts no process and yields null, while Execute returns an
            // empty string for a run with no output.
            if( string.IsNullOrEmpty( cmd ) )
            {
                return null;
            }

            string pargs = string.Format( CmdParameter, cmd );
            return Execute( Environment.GetEnvironmentVariable( "ComSpec" ), pargs, timeout );
        }

        public static string Execute( string path, string pargs, int timeout )
        {
            string fullPath = Environment.ExpandEnvironmentVariables( path );

            var sb = new StringBuilder();
            var error = new StringBuilder();

            using( Process p = new Process() )
            {
                bool started = false;
                try
                {
                    p.StartInfo.FileName = fullPath;
                    p.StartInfo.Arguments = pargs;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.RedirectStandardError = true;
                    p.StartInfo.RedirectStandardInput = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;

                    p.OutputDataReceived += delegate( object sender, DataReceivedEventArgs e )
                    {
                        if( e.Data != null )
                        {
                            // Each line gets a leading newline, which is removed later. With
                            // "\r\n" as NewLine, lines "a" and "b" give "\r\na\r\nb" and then
                            // "a\r\nb".
                            sb.Append( Environment.NewLine + e.Data );
                        }
                    };
                    p.ErrorDataReceived += delegate( object sender, DataReceivedEventArgs e )
                    {
                        if( e.Data != null )
                        {
                            error.Append( Environment.NewLine + e.Data );
                        }
                    };

                    started = p.Start();
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();

                    // The timeout is in milliseconds and -1 waits without limit. On expiry the
                    // message names the unexpanded path, and the finally block kills the process.
                    if( ! p.WaitForExit( timeout ) )
                    {
                        throw new TimeoutException( string.Format( Resources.MsgErrorExternalProgramTimeout, timeout, path ) );
                    }

                    // 念のためプロセス完了まで待たせる
                    p.WaitForExit();

                    // Any standard-error text counts as failure even when the process exits
                    // normally; the exit code is never checked.
                    if( error.Length > 0 )
                    {
                        // 開始文字列が改行の場合は削除
                        error.Remove( 0, Environment.NewLine.Length );

                        throw new ExternalProgramException( string.Format( Resources.MsgErrorExternalProgram, fullPath ) + "\r\n" + error.ToString() );
                    }

                    string txt = string.Empty;
                    if( sb.Length > 0 )
                    {
                        // 開始文字列が改行の場合は削除
                        sb.Remove( 0, Environment.NewLine.Length );
                        // Collapses a doubled carriage return before a line feed, so "x\r\r\n"
                        // becomes "x\r\n".
                        txt = sb.ToString().Replace( "\r\r\n", "\r\n" );
                    }
                    return txt;
                }
                catch(ExternalProgramException)
                {
                    // The module's own exceptions pass through unchanged so the generic catch
                    // below does not wrap them again.
                    throw;
                }
                catch(TimeoutException)
                {
                    throw;
                }
                catch(Exception ex )
                {
                    throw new ExternalProgramException( string.Format( Resources.MsgErrorExternalProgram, fullPath ), ex );
                }
                finally
                {
                    // started stays false if Start threw, so Kill is only tried on a launched
                    // process that is still running, as after a timeout.
                    if( started && !p.HasExited )
                    {
                        p.Kill();
                    }
                }
            }
        }
    }
}
