/*
 * Implements two configuration steps that run a collection action under a timeout given in seconds
 * and leave its output in Data. MethodConfig resolves a type and a static method by name through
 * reflection, invokes it on a worker task and turns a missed deadline into a TimeoutException.
 * PowerShellCommandConfigEx reads script files, prepends their text to each check and command, and
 * runs each through PowerShell, in the shared PSRunspace when one is set. Checks run first and
 * must all report true before any command runs; command outputs are then joined into Data.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.Config
{
    #region Internal Classes

    internal class MethodConfig : ConfigBase
    {
        #region 初期化

        public MethodConfig(Int32 timeout)
            : base(timeout)
        { }

        #endregion 初期化

        #region メソッド

        internal override Boolean Exec(CollectSequence.ExecData data)
        {
            if (data == null)
                return false;
            // "class" is a type name resolved by Type.GetType, "method" is a method on that type,
            // and every "param" value is passed as an argument.
            var className = data.GetSingleParam("class");
            var methodName = data.GetSingleParam("method");
            if (String.IsNullOrEmpty(className) || String.IsNullOrEmpty(methodName))
                return false;
            Object[] args = data.GetParams("param");
            var clazz = Type.GetType(className);
            // The argument types pick the overload. When there are no "param" values, types is
            // empty.
            var types = args?.Select(o => o.GetType()).ToArray();
            // Only a static method can be run this way, because Invoke below passes null as the
            // target.
            var method = clazz.GetMethod(methodName, types);

            #region タイムアウトの設定

            using (var cancelTokenSource = new CancellationTokenSource())
            {
                var token = cancelTokenSource.Token;
                try
                {
                    // Two tasks cooperate: the inner one calls the method, while this outer one
                    // polls it every 100 ms and checks the token, so cancelling the token ends the
                    // outer task even while the method is still busy.
                    using (var task = new Task(() =>
                                               {
                                                   {
                                                       var t = Task<object>.Run(() =>
                                                                                       {
                                                                                           // The method's return value becomes the step's
                                                                                           // output in Data.
                                                                                           this.Data = method.Invoke(null, args);
                                                                                           return this.Data;
                                                                                       }
                                                                                      , token);
                                                       {
                                                           while (!t.IsCompleted)
                                                           {
                                                               token.ThrowIfCancellationRequested();
                                                               Thread.Sleep(100);
                                                           }

                                                           if (t.IsFaulted)
                                                           {
                                                               var ex = t.Exception;
                                                               if (ex == null)
                                                                   throw new CollectConfigException(String.Format(Resources.Msg_Err_Unexpected, $"({className}.{methodName})"));
                                                               // Unwrapping order: the task's AggregateException
                                                               // holds the TargetInvocationException raised by
                                                               // MethodInfo.Invoke, whose inner exception is the
                                                               // one the invoked method threw; the innermost
                                                               // available exception is rethrown.
                                                               if (ex != null && ex.InnerException != null)
                                                               {
                                                                   var e = ex.InnerException;
                                                                   if (e is System.Reflection.TargetInvocationException && e.InnerException != null)
                                                                       throw e.InnerException;
                                                                   throw e;
                                                               }
                                                               throw ex;
                                                           }
                                                       }
                                                   }
                                               }
                                              , token))
                    {
                        task.Start();
                        // Timeout is in seconds; a value of 30 waits up to 30000 ms. The token is
                        // not cancelled yet, so on a plain timeout this returns false instead of
                        // throwing.
                        if (task.Wait(this.Timeout * 1000, token))
                            return true; // 終了
                        if (!cancelTokenSource.IsCancellationRequested)
                            cancelTokenSource.Cancel();
                        // After Cancel the polling loop throws OperationCanceledException, the
                        // outer task ends as cancelled, and this Wait reports it as an
                        // AggregateException handled below.
                        task.Wait(); // 処理の中断が完了するまで待つ（ここでタイムアウト）
                        return true;
                    }
                }
                catch (AggregateException ex) // Task.Start()から発生した例外
                {
                    // A cancelled outer task means the deadline passed, so the caller gets a
                    // TimeoutException naming the timeout and method; any other inner exception,
                    // such as one rethrown by the polling loop, propagates as itself.
                    if (ex.InnerException is OperationCanceledException) //　処理のキャンセルから発生した例外ならば
                    {
                        throw new TimeoutException(string.Format(Resources.Msg_Err_ProcessTimeout, this.Timeout, method.Name)); //　Execメソッドが異常の場合、継続せず終了する
                    }
                    throw ex.InnerException; // 処理の途中で発生した例外なら再スロー
                }
                catch
                {
                    throw;
                }
            }

            #endregion タイムアウトの設定
        }

        #endregion メソッド
    }

    internal class PowerShellCommandConfigEx : ConfigBase
    {
        #region インスタンス

        /// <summary>
        /// Shared by every instance; when null, each command runs in the default runspace that
        /// PowerShell.Create provides.
        /// </summary>
        internal static Runspace PSRunspace { get; set; }

        #endregion インスタンス

        #region 初期化

        public PowerShellCommandConfigEx(Int32 timeout)
            : base(timeout)
        { }

        #endregion 初期化

        #region メソッド

        internal override Boolean Exec(CollectSequence.ExecData data)
        {
            if (data == null)
                throw new ArgumentException("引数がNULLです。");
            // "check" commands gate execution, "script" values are file paths whose contents are
            // prepended, and "command" values produce the output.
            var checkedCmd = data.GetParams("check");
            var scripts = data.GetParams("script");
            var commands = data.GetParams("command");
            var script = String.Empty;
            try
            {
                script = ReadScript(scripts);
            }
            catch
            {
                throw;
            }

            if (commands == null)
                throw new ArgumentException("引数がNULLです。");
            if (commands.Length < 1)
                throw new ArgumentException("引数が足りません。");

            foreach (var check in checkedCmd)
            {
                var res = "false";
                // Example: with script files a.ps1 and b.ps1 the text is a's contents, a newline,
                // b's contents, a newline, then the check, so the check runs after the script's
                // definitions in the same invocation.
                var executeCommand = script + check;
                var result = this.ExeCommand(executeCommand, this.Timeout);
                if (result != null)
                    res = CommonUtil.TrimCRLF(result.Item1);
                // Lower-casing with a fixed culture keeps the comparison independent of the
                // machine's culture, so True or TRUE also pass. A check that outputs anything
                // else, or nothing, stops the whole step with InstallModuleNotFoundException
                // before any command runs.
                if (res != "1" && res.ToLower(new System.Globalization.CultureInfo("en-US")) != "true") //checkCommandが"1"・"true"以外ならexeCommandをスキップする
                    throw new InstallModuleNotFoundException(Resources.Msg_Info_SkipExecuteCmd);
            }

            //スクリプトを実行する
            var resultData = String.Empty;
            foreach (var cmd in commands)
            {
                var executeCommand = script + cmd;
                var result = this.ExeCommand(executeCommand, this.Timeout);
                if (result == null)
                    return false; // failed command execution
                // NUL characters are stripped and outputs are concatenated with no separator; e.g.
                // outputs "A" and "B" give "AB".
                resultData += CommonUtil.TrimCRLF(result.Item1.Replace('\0'.ToString(), String.Empty));
            }
            //for Output
            this.Data = resultData;

            // if execute successful
            return true;
        }

        private static String ReadScript(String[] scripts)
        {
            var script = String.Empty;
            foreach (var item in scripts)
            {
                // Each file is read as UTF-8 and followed by a newline, so a command appended
                // after it starts on its own line.
                script = script + CommonUtil.ReadTextFile(item, Encoding.UTF8) + "\n";
            }
            return script;
        }

        private Tuple<String, String> ExeCommand(String command, Int32 timeout)
        {
            using (var ps = PowerShell.Create())
            {
                if (PSRunspace != null)
                    ps.Runspace = PSRunspace;
                // True runs the script in local scope, so its variables and functions do not stay
                // in a shared PSRunspace's global scope between calls.
                ps.AddScript(command, true);

                return Run(ps, timeout);
            }
        }

        private static Tuple<String, String> Run(PowerShell ps, Int32 timeout)
        {
            StringBuilder stderr = new StringBuilder();
            // Error records are drained as they arrive; any collected text later fails the call
            // even when output was also produced.
            ps.Streams.Error.DataAdded += delegate(Object sender, DataAddedEventArgs e)
            {
                var streams = sender as PSDataCollection<ErrorRecord>;
                if (streams != null)
                {
					Collection<ErrorRecord> results = streams.ReadAll();
					foreach (ErrorRecord result in results)
					{
						if (result != null)
							stderr.AppendLine(result.ToString());
					}
                }
            };
            using (var o = new PSDataCollection<PSObject>())
            {
                StringBuilder stdout = new StringBuilder();
                // Each output object is written as its ToString text on its own line.
                o.DataAdded += delegate(Object sender, DataAddedEventArgs e)
                {
                    var streams = sender as PSDataCollection<PSObject>;
                    if (streams != null)
                    {
                        Collection<PSObject> results = streams.ReadAll();
                        foreach (PSObject result in results)
                        {
                            if (result != null)
                                stdout.AppendLine(result.ToString());
                        }
                    }
                };
                var timespan = TimeSpan.FromSeconds(timeout);
                var job = ps.BeginInvoke<PSObject, PSObject>(null, o);
                try
                {
                    // WaitOne returns when the pipeline finishes or the timeout elapses, whichever
                    // comes first; IsCompleted then tells the two apart.
                    job.AsyncWaitHandle.WaitOne(timespan);
                    if (!job.IsCompleted)
                    {
                        ps.Stop();
                        throw new RuntimeException(string.Format(Resources.Msg_Err_ExcecuteTimeout, timeout));
                    }
                }
                finally
                {
                    // EndInvoke is skipped when the pipeline was stopped on timeout, so the
                    // timeout exception is kept. It blocks until the pipeline finishes.
                    if (ps.InvocationStateInfo.State != PSInvocationState.Stopped)
                        ps.EndInvoke(job);
                    job.AsyncWaitHandle.Close();
                }

                // Because non-empty error text throws here, the tuple's second item is empty
                // whenever it is returned.
                if (!string.IsNullOrEmpty(stderr.ToString()))
                {
                    throw new RuntimeException(stderr.ToString());
                }

                return new Tuple<String, String>(stdout.ToString(), stderr.ToString());
            }
        }

        #endregion メソッド
    }

    #endregion Internal Classes
}
