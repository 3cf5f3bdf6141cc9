/*
 * Command-line entry point that validates arguments, runs each configured collection step inside
 * one PowerShell runspace, and packs the results into an archive. Each step's OutType selects one
 * of three actions: append its data to the shared OutputXml, store it as a separate text file in
 * the archive, or pass it to OutputXml as structured results. Steps run in configuration order and
 * are bracketed by group in the log. Each step adds a ResultDetail to the ResultHeader. After the
 * steps, the XML document, the header as JSON and the version info are added and the archive is
 * saved. Exit code 0 means success; 1 means an argument error or an unexpected failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Management.Automation.Runspaces;
using TorvaTra.RALTALIX.Common;
using TorvaTra.RALTALIX.Config;
using TorvaTra.RALTALIX.CollectSequence;
using TorvaTra.RALTALIX.Outputs;
using TorvaTra.RALTALIX.Properties;
using System.Security.Cryptography;
namespace TorvaTra.RALTALIX
{
    public static class Program
    {
        #region Static readonly
        /// <summary>
        /// Evaluated once when the class is first used, so the default log and archive names share
        /// one yyyyMMddHHmmss timestamp; both files sit beside the executable and are named after
        /// the machine.
        /// </summary>
        private static readonly string CurrentDateTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        private static readonly string DefaultLogPath = string.Format(@"{0}\{1}_{2}_ERROR.log", Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString(), Environment.MachineName, CurrentDateTime);
        private static readonly string DefaultOutPath = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString(), Environment.MachineName + "_" + CurrentDateTime + ".zip");
        #endregion

        #region Const
        private const int DefaultTimeoutSeconds = 1800;

        /// <summary>
        /// Keys matched exactly and case-sensitively against each step's OutType when its action is
        /// chosen.
        /// </summary>
        private const string OutTypeXml = "xml";
        private const string OutTypeFile = "file";
        private const string OutTypeDirectXml = "directXml";
        #endregion

        /// <summary>
        /// Main function of process.
        /// <para>Generate process configurations and catch exceptions.</para>
        /// </summary>
        /// <param name="args">
        /// Command line arguments.
        /// </param>
        /// <returns>
        /// If process exits normally, return 0.
        /// <para>If process catches exceptions, return 1.</para>
        /// </returns>
        [System.STAThread]
        public static int Main(string[] args)
        {
            string outPath = DefaultOutPath;
            string defPath = string.Empty;
            string logPath = DefaultLogPath;
            bool logEnable = false;
            int timeout = DefaultTimeoutSeconds;
            int returnStatus = 0;
            ResultHeader resultHeader;
            #region parse command line
            try
            {
                var commandLineArgs = new CommandLineArgs(args);

                // When OutputHelp returns true the process exits with 0, without validating other
                // arguments or collecting anything.
                if (commandLineArgs.OutputHelp())
                {
                    return 0;
                }

                if (!string.IsNullOrEmpty(commandLineArgs.Out))
                {
                    outPath = Path.GetFullPath(commandLineArgs.Out);
                    if (!Path.IsPathRooted(outPath))
                    {
                        throw new ArgumentException(string.Format(Resources.Msg_Err_InvalidOutPath, outPath));
                    }
                }

                if (!string.IsNullOrEmpty(commandLineArgs.Def))
                {
                    defPath = commandLineArgs.Def;
                    // A definition file given on the command line must exist; without one, defPath
                    // stays empty and is passed as it is to SequenceDatas.ReadConfig.
                    if (!File.Exists(defPath))
                    {
                        throw new ArgumentException(string.Format(Resources.Msg_Err_FileNotFound, defPath));
                    }
                }

                if (!string.IsNullOrEmpty(commandLineArgs.Log))
                {
                    logPath = Path.GetFullPath(commandLineArgs.Log);
                    if (!Path.IsPathRooted(logPath))
                    {
                        throw new ArgumentException(string.Format(Resources.Msg_Err_InvalidLogPath, logPath));
                    }
                    else
                    {
                        // Logging is enabled only when a log path is given; otherwise the logger
                        // still receives the default path but Enabled stays false.
                        logEnable = true;
                    }
                }

                // An empty timeout keeps the 1800-second default; text that is not an integer is
                // rejected.
                if (!string.IsNullOrEmpty(commandLineArgs.Timeout) && !int.TryParse(commandLineArgs.Timeout, out timeout))
                {
                    throw new ArgumentException(string.Format(Resources.Msg_Err_InvalidTimeout, commandLineArgs.Timeout));
                }
            }
            catch (ArgumentException ex)
            {
                // Argument errors print their own message, while any other parsing exception is
                // wrapped in the invalid-parameter message; both end with exit code 1 before
                // anything is collected.
                Output.ConsoleOutput.Error(ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                Output.ConsoleOutput.Error(string.Format(Resources.Msg_Err_InvalidParameter, ex.Message));
                return 1;
            }
            #endregion


            // Started is taken after argument parsing. Finished is filled only after collection,
            // just before the header is serialized.
            resultHeader = new ResultHeader()
            {
                Started = DateTime.Now.ToString(),
                Output = outPath,
                Version = HeaderInfo.AssemblyFileVersion
            };

            // The logger and the archive are disposed on every exit path from here, including the
            // return of 1 from the catch block.
            using (var logger = new Logger(logPath))
            {
                using (var outputArc = new OutputArchive(outPath))
                {
                    try
                    {
                        #region main precess
                        logger.Enabled = logEnable;
                        logger.Message(Resources.Msg_Start);

                        var sequenceConfig = SequenceDatas.ReadConfig(defPath);
                        // A null config leaves sequences null, and Collect then returns without
                        // running any step.
                        var sequences = sequenceConfig?.GetSequenceData();

                        var xml = new OutputXml();
                        using (Runspace runspace = RunspaceFactory.CreateRunspace())
                        {
                            var executePath = PSCommandUtil.EscapePathString(Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString());
                            runspace.Open();
                            // PowerShell relative paths in this runspace resolve against the
                            // executable's folder.
                            runspace.SessionStateProxy.Path.SetLocation(executePath);

                            // These static holders are set before Collect, so code reached during
                            // collection uses this archive and this runspace.
                            PSCommandUtil.SaveDestArchive = outputArc;
                            PSCommandUtil.PSRunspace = runspace;
                            PowerShellCommandConfigEx.PSRunspace = runspace;

                            // Each action writes only when Exec returns true. A step whose Exec
                            // returns false leaves no output, yet CollectSequence still records it
                            // as a success.
                            Action<ConfigBase, ExecData, string> actionForXML = (config, execData, outputPath) =>
                            {
                                if (config.Exec(execData))
                                {
                                    xml.SetNodeValue(outputPath, config.Data);
                                }
                            };

                            Action<ConfigBase, ExecData, string> actionForFile = (config, execData, outputPath) =>
                            {
                                if (config.Exec(execData))
                                {
                                    // Null data is stored as an empty text file at the step's
                                    // output path in the archive.
                                    var content = config.Data?.ToString() ?? string.Empty;
                                    outputArc.AddFile(EncryptUtil.GetTextContents(content), outputPath);
                                }
                            };

                            Action<ConfigBase, ExecData, string> actionForDirectXml = (config, execData, outputPath) =>
                            {
                                if (config.Exec(execData))
                                {
                                    xml.SetNodeDirectXml(outputPath, config.Data);
                                }
                            };

                            var actionDic = new Dictionary<string, Action<ConfigBase, ExecData, string>>();
                            actionDic.Add(OutTypeXml, actionForXML);
                            actionDic.Add(OutTypeFile, actionForFile);
                            actionDic.Add(OutTypeDirectXml, actionForDirectXml);

                            // A step whose OutType has no action throws CollectConfigException out
                            // of Collect. This exception is not caught per step, so it reaches the
                            // catch below, the run ends with exit code 1 and SaveArchive is never
                            // reached.
                            Collect(sequences, actionDic, resultHeader, logger, timeout);

                            runspace.Close();
                        }

                        // The XML document is complete once Collect has returned, so it is added
                        // after every step has written to it.
                        outputArc.AddFile(EncryptUtil.GetXmlContents(xml.OutputXmlDoc), "raltalix_data.xml");

                        // Finished must be set here, before the header is serialized, or the JSON
                        // would lack it.
                        resultHeader.Finished = DateTime.Now.ToString();
                        outputArc.AddFile(EncryptUtil.GetTextContents(resultHeader.SerializeJsonToString()), "raltalix_result.json");

                        outputArc.AddFile(new CollectVersionInfo().SerializeJsonToBytes(), "version.json");

                        logger.Message(Resources.Msg_SaveFile);
                        // SaveArchive is the last step; an exception anywhere above skips it and
                        // returns 1.
                        outputArc.SaveArchive();

                        logger.Message(Resources.Msg_Completed);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        var msg = string.Format(Resources.Msg_Err_Unexpected, ex.Message);
                        logger.Error(msg);
                        return 1;
                    }
                }
            }
            System.GC.Collect();
            return returnStatus;
        }

        /// <summary>
        /// Collect data from computer per configuration with RALTALIX.xml.
        /// </summary>
        /// <param name="sequences">
        /// Instance array of SequenceData that read from RALTALIX.xml.
        /// </param>
        /// <param name="actionDic">
        /// Instance of Dictionary has output types as the keys and every Action(collect process) as the values.
        /// </param>
        /// <param name="result">
        ///  Instance of ResultHeader that contain collected information.
        /// </param>
        /// <param name="logger">
        /// Instance of Logger for writing process information.
        /// </param>
        /// <param name="timeout">
        /// Execution timeout in seconds. Default is 1800 seconds(30 minutes).
        /// </param>
        private static void Collect(SequenceData[] sequences, Dictionary<string, Action<ConfigBase, ExecData, string>> actionDic, ResultHeader result, Logger logger, int timeout = DefaultTimeoutSeconds)
        {
            // Null sequences or a null action table mean there is nothing to run, so the method
            // returns without logging.
            if (sequences == null || actionDic == null)
            {
                return;
            }

            // Steps are grouped by runs of equal Group values in array order. Groups A, A, B give:
            // Start A, two steps, End A, FinalizeGroup, Start B, one step, End B. A group that
            // appears again later starts a new run, and FinalizeGroup is not called after the last
            // group.
            string group = null;
            foreach (var sequence in sequences)
            {
                if (group == null)
                {
                    group = sequence.Group;
                    logger.Start(group);
                }

                if (group != sequence.Group)
                {
                    logger.End(group);
                    FinalizeGroup();

                    group = sequence.Group;
                    logger.Start(group);
                }

                Action<ConfigBase, ExecData, string> action;
                // The OutType lookup is exact and case-sensitive; an unknown type stops the whole
                // collection rather than skipping the step.
                if (!actionDic.TryGetValue(sequence.OutType, out action))
                {
                    throw new CollectConfigException(Resources.Msg_Err_InvalidConfigFile);
                }

                CollectSequence(sequence, action, result, logger, timeout);
            }

            logger.End(group);
        }

        /// <summary>
        /// Collect data from the specified source (Registry/WMI) per configuration with RALTALIX.xml.
        /// </summary>
        /// <param name="sequence">
        /// Instance of SequenceData that read from RALTALIX.xml.
        /// </param>
        /// <param name="action">
        /// Action instance as the collect process.
        /// </param>
        /// <param name="result">
        ///  Instance of ResultHeader that contain collected information.
        /// </param>
        /// <param name="logger">
        /// Instance of Logger for writing process information.
        /// </param>
        /// <param name="timeout">
        /// Execution timeout in seconds. Default is 1800 seconds(30 minutes).
        /// </param>
        private static void CollectSequence(SequenceData sequence, Action<ConfigBase, ExecData, string> action, ResultHeader result, Logger logger, int timeout = DefaultTimeoutSeconds)
        {
            // Each step starts as Success and is downgraded only by a caught exception.
            var resultdetail = new ResultDetail
            {
                Index = sequence.Index,
                Title = sequence.Group,
                Status = (int)CollectResultStatus.Success,
                Started = DateTime.Now.ToString(),
            };

            var exec = sequence.ExecData;
            try
            {
                //Generate Config Class from reflection.
                ConfigBase config = Factory.CreateConfigBase(exec.ClassName, timeout);
                // The timeout is handed to Factory.CreateConfigBase along with the class name; the
                // action then runs Exec and stores the data.
                action.Invoke(config, exec, sequence.OutputPath);

                var msg = Resources.Msg_Cmd_Success;

                logger.Message(sequence.Index, msg);
            }
            catch (InstallModuleNotFoundException ex)
            {
                // A missing module is logged as a skip. AddDetail counts every non-Success status
                // as failed, so this step still raises the failed count.
                resultdetail.Status = (int)CollectResultStatus.CanSkipError;
                resultdetail.Message = ex.Message;

                var msg = Resources.Msg_Cmd_Skip + " (" + Resources.Msg_Info_NotInstalled+ ")";
                logger.Message(sequence.Index, msg);
            }
            catch (GenerateClassException ex)
            {
                var msg = ex.Message;

                // Class-creation failures keep their own message, and the inner exception, if any,
                // goes to the log.
                resultdetail.Status = (int)CollectResultStatus.Error;
                resultdetail.Message = msg;

                logger.Error(sequence.Index, msg, ex.InnerException);
            }
            catch (Exception ex)
            {
                // Other failures get the generic failure message followed by the exception's own
                // message on a new line.
                var msg = Resources.Msg_Err_GetDataFailed;
                msg += "\r\n" + ex.Message;

                resultdetail.Status = (int)CollectResultStatus.Error;
                resultdetail.Message = msg;

                logger.Error(sequence.Index, msg, ex.InnerException);
            }
            finally
            {
                // Runs on success and on every caught failure, so each step that gets here adds
                // one detail with its finish time. The detail's OutType, Source and Output fields
                // are left unset here.
                resultdetail.Finished = DateTime.Now.ToString();
                result.AddDetail(resultdetail);
            }
        }

        #region Helper function
        private static void FinalizeGroup()
        {
            // Clears static DirectXmlBase state between groups, then forces a garbage collection.
            DirectXmlBase.ClearStaticDictionary();

            System.GC.Collect();
        }

        /// <summary>
        /// Generate COnfigBase from className with parameters.
        /// </summary>
        /// <param name="className">
        /// The full name of class that want to generate.
        /// </param>
        /// <param name="args">
        /// Specified class contruct function arguments.
        /// </param>
        /// <returns>
        /// ConfigBase instance.
        /// </returns>
        private static ConfigBase CreateConfig<T>(string className, params object[] args) where T : ConfigBase
        {
            // Any failure to resolve or construct the type becomes a GenerateClassException with
            // this message, and the original exception is kept as the inner exception.
            var msg = string.Format(Resources.Msg_Err_GenerateClass, className);

            try
            {
                // Type.GetType with a name that lacks an assembly finds types only in the calling
                // assembly and mscorlib; an unresolved name returns null.
                var type = Type.GetType(className);
                if (type == null)
                {
                    throw new GenerateClassException(msg);
                }

                // The as cast yields null for a type that is not a ConfigBase.
                return (Activator.CreateInstance(type, args) as ConfigBase);
            }
            catch (GenerateClassException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new GenerateClassException(msg, ex);
            }
        }
        #endregion
    }
}
