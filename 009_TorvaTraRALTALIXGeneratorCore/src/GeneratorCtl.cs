/*
 * Runs one report generation from an encrypted source zip, reporting each stage through
 * ProgressEventHandler. The constructor normalizes the parameters, resolves the temp root and
 * applies the configured before and after commands; GenerateAsync then checks key expiry and all
 * inputs before touching files. Next come the before command, the temp root and the optional
 * option file. Each zip is unpacked into its own unique subfolder, its result json target is
 * checked and, when comparing, the data xml files are compared. The report is printed through
 * FReportMng, the temp folders are removed in a finally block if configured, and the after command
 * runs last. _param is shared mutable state: GenerateAsync and ReadOptionalFile fill in the output
 * file, data folder and FR parameters that PrintReportAsync later hands to the report manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Extensions;
using TorvaTra.RALTALIX.Generator.Core.Options;
using TorvaTra.RALTALIX.Generator.Core.Properties;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignCore;
using TorvaTra.XmlCompareLib;
using System.Text.Json;

namespace TorvaTra.RALTALIX.Generator.Core
{
    public class GeneratorCtl : IDisposable
    {
        /// <summary>
        /// Json result file name.
        /// </summary>
        private const string ResultJsonFileName = "raltalix_result.json";
        /// <summary>
        /// Collected data xml file name; this is the file compared with the base.
        /// </summary>
        private const string DataXmlFileName = "raltalix_data.xml";
        /// <summary>
        /// Version json file name.
        /// </summary>
        private const string VersionJsonFileName = "version.json";

        /// <summary>
        /// Progress event.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressEventHandler;

        /// <summary>
        /// Set by the first Dispose call so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Command variables collection.
        /// </summary>
        private GeneratorParameter _param;

        /// <summary>
        /// The config.
        /// </summary>
        private GeneratorConfig _config;

        /// <summary>
        /// The temp folder.
        /// </summary>
        private string _temp;

        /// <summary>
        /// Option file object.
        /// </summary>
        private OfficeOption _officeOption;

        /// <summary>
        /// Initialize an instance of the GeneratorCtl class.
        /// </summary>
        public GeneratorCtl(GeneratorParameter param, GeneratorConfig config)
        {
            this._param = param;
            // Normalized here so every later read of the parameters sees the optimized values.
            this._param.OptimizeValue();
            this._config = config;
            // _config may be null here, in which case the temp folder name falls back to "Temp".
            string temp = this._config?.TempFolder;
            if (string.IsNullOrEmpty(temp))
            {
                temp = "Temp";
            }
            else
            {
                // Trim periods (.) and backslashes (\) from both ends.
                temp = temp.Trim().Trim('.', '\\');
            }

            this._temp = Path.Combine(AssemblyMng.RootDirectory, temp);
            // Must run after _config is assigned, since it copies the configured before and after
            // commands over the parameter values.
            this.SetDefault();
        }

        /// <summary>
        /// Generate report file.
        /// </summary>
        /// <param name="cancellationToken"></param>
        public async Task GenerateAsync(CancellationToken cancellationToken)
        {
            // Expiry is checked before validation, so an expired key fails even when the other
            // parameters are also wrong.
            if (AuthenticationFileMng.IsExpired(this._param.KeyFile))
            {
                throw new GeneratorAuthenticateException(Resources.MsgErrorAuthenticationExpired);
            }

            this.ValidateValue();

            string zpf = this._param.ZipFile;
            // A default output path is derived only when none was given and both a source zip and
            // an export type string exist.
            if (string.IsNullOrEmpty(this._param.OutFile) && !string.IsNullOrEmpty(zpf) && !string.IsNullOrEmpty(this._param.StrExportType))
            {
                // If no output file is specified, generate it in the folder of the source zip file.
                string ext = this._param.ExportTypeExtension;
                string nm = null;
                if (this._config.AddDesignNameToOutputFileName && !string.IsNullOrEmpty(this._param.DesignDisplayName))
                {
                    nm = this._param.DesignDisplayName;
                }

                // For zip "C:\in\data.zip", extension "xlsx" and design name "Sales", this yields
                // "C:\in\Sales_data.xlsx".
                var oprf = GetDefaultOutputFileName(this._param.ZipFile, ext, nm);
                this._param.SetOutFile(oprf);
            }

            this.WriteProgress(Resources.MsgInfoStart);

            var cmd = this._param.BeforeCommand;
            if (!string.IsNullOrEmpty(cmd))
            {
                this.Cmd(cmd);
            }

            this.CreateTemp();
            this.WriteProgress(Resources.MsgInfoCreatedTemp);

            if (this._config.EnableOptionFile && !string.IsNullOrEmpty(this._param.OptionFile))
            {
                // Cancellation is checked here and inside the helper methods, not between every
                // progress step.
                cancellationToken.ThrowIfCancellationRequested();

                this.ReadOptionalFile();
                this.WriteProgress(string.Format(CultureInfo.CurrentCulture, Resources.MsgInfoReadOptionFile, this._config.OptionFileLabelInMessage));
            }

            // Read once and used to check both the source and the base result json against the
            // same design.
            var dstr = this._param.GetDesignTarget();

            // Declared outside the try so the finally block deletes only folders actually created;
            // DeleteFolder ignores null.
            string folder = null;
            string bfld = null;
            try
            {
                // CreateFolder may return a suffixed name such as "Temp\data(1)" when "Temp\data"
                // already exists.
                folder = CreateFolder(Path.Combine(this._temp, Path.GetFileNameWithoutExtension(zpf)));
                this.DecompressZipFile(zpf, folder, cancellationToken);
                this.WriteProgress(Resources.MsgInfoDecompressedFile + " (" + zpf + ")");
                // The unpacked folder must be recorded in the parameters before printing, because
                // the report manager is built from _param.
                this._param.SetDataDir(folder);
                ValidateMatchDesign(Path.Combine(folder, ResultJsonFileName), dstr);

                // compare
                var baseFile = this._param.BaseFile;
                if (this._param.IsCompare)
                {
                    // Stays null when no base file is given, and CreateCompare then passes only
                    // the source data file.
                    string bpt = null;

                    if (!string.IsNullOrEmpty(baseFile))
                    {
                        bfld = CreateFolder(Path.Combine(this._temp, Path.GetFileNameWithoutExtension(baseFile)));
                        this.DecompressZipFile(baseFile, bfld, cancellationToken);
                        this.WriteProgress(Resources.MsgInfoDecompressedBaseFile + " (" + baseFile + ")");
                        ValidateMatchDesign(Path.Combine(bfld, ResultJsonFileName), dstr);
                        bpt = Path.Combine(bfld, DataXmlFileName);
                    }
                    
                    var cbody = Path.Combine(folder, DataXmlFileName);
                    // The comparison result is written into the source folder, so it is removed
                    // with that folder.
                    var outFile = Path.Combine(folder, "compare.xml");
                    this.CreateCompare(bpt, cbody, outFile, cancellationToken);
                    this.WriteProgress(Resources.MsgInfoCompared);
                }

                // print report
                await this.PrintReportAsync(cancellationToken);

                this.WriteProgress(string.Format(CultureInfo.CurrentCulture, Resources.MsgInfoGeneratedReport, this._param.OutFile));
            }
            finally
            {
                // delete
                if (this._config.DeleteTempFolder)
                {
                    DeleteFolder(folder);
                    DeleteFolder(bfld);
                    this.WriteProgress(Resources.MsgInfoDeletedTemp);
                }
            }

            // Reached only when everything above succeeded, because any exception skips the after
            // command.
            var after = this._param.AfterCommand;
            if (!string.IsNullOrEmpty(after))
            {
                this.Cmd(after);
            }

            this.WriteProgress(Resources.MsgInfoSuccessEnd);
        }

        /// <summary>
        /// Collects every failed check instead of stopping at the first, then throws one exception
        /// listing them all.
        /// </summary>
        private void ValidateValue()
        {
            var list = new List<string>();
            var success = true;
            var invalidChars = Path.GetInvalidPathChars();
            // Returns the check result so callers can test existence only after a non-empty check
            // passed.
            bool check(string msg, Func<bool> func)
            {
                if (func())
                {
                    return true;
                }

                list.Add(msg);
                success = false;
                return false;
            }

            bool checkValidPathChars(string path, string msg)
            {
                // An empty path passes, which lets an unset output file through to be derived
                // later in GenerateAsync.
                if (string.IsNullOrEmpty(path))
                {
                    return true;
                }

                return check(msg, () => path.IndexOfAny(invalidChars) < 0);
            }

            bool checkFileExists(string path, string msg)
            {
                return check(msg, () => File.Exists(path));
            }

            bool checkNotEmpty(string path, string msg)
            {
                return check(msg, () => !string.IsNullOrEmpty(path));
            }

            var zpf = this._param.ZipFile;
            if (checkNotEmpty(zpf, Resources.MsgErrorEmptySourceFile))
            {
                checkFileExists(zpf, Resources.MsgErrorInvalidSourceFile);
            }

            if (!string.IsNullOrEmpty(this._param.OptionFile))
            {
                checkFileExists(this._param.OptionFile, string.Format(CultureInfo.CurrentCulture, Resources.MsgErrorInvalidOptionFile, this._config.OptionFileLabelInMessage));
            }

            var designFile = this._param.DesignFile;
            if (checkNotEmpty(designFile, Resources.MsgErrorEmptyDesignFile))
            {
                // A design file passes if it exists as given or with ".json" or ".frx" appended;
                // for example "Sales" passes when only "Sales.frx" exists.
                check(Resources.MsgErrorInvalidDesignFile + "(" + designFile + ")", () =>
                {
                    if (File.Exists(designFile))
                    {
                        return true;
                    }

                    if (File.Exists(designFile + ".json"))
                    {
                        return true;
                    }

                    if (File.Exists(designFile + ".frx"))
                    {
                        return true;
                    }

                    return false;
                });
            }

            // The base file is required only in compare mode; otherwise it is not checked at all.
            if (this._param.IsCompare)
            {
                var baseFile = this._param.BaseFile;
                if (checkNotEmpty(baseFile, Resources.MsgErrorBaseFileIsNullOrEmpty))
                {
                    checkFileExists(baseFile, Resources.MsgErrorBaseFileNotFound);
                }
            }

            // A false result from the parameter's export type check is reported as an invalid
            // report type.
            check(string.Format(CultureInfo.CurrentCulture, Resources.MsgErrorInvalidReportType, this._config.ReportTypeInMessage), () => this._param.ValidateSetExportTypeFromStrExportType());

            // The output file is only checked for invalid path characters, not for existence,
            // since it will be created.
            checkValidPathChars(this._param.OutFile, Resources.MsgErrorInvalidOutputFile);

            if (success)
            {
                return;
            }

            // The header message goes first, followed by each failure on its own line joined with
            // CRLF.
            list.Insert(0, Resources.MsgErrorExistsInvalidParameter);
            throw new GeneratorParameterException(string.Join("\r\n", list));
        }

        /// <summary>
        /// Create temporary folder.
        /// </summary>
        private void CreateTemp()
        {
            // An existing temp root is reused as is; any failure is wrapped together with the
            // path.
            DirectoryInfo info = null;
            try
            {
                info = new DirectoryInfo(this._temp);
                if (info.Exists)
                {
                    return;
                }

                info.Create();
            }
            catch (Exception e)
            {
                throw new GeneratorUnexpectedException(Resources.MsgErrorCreateTemp + " (" + this._temp + ")", e);
            }
        }

        /// <summary>
        /// Read option file.
        /// </summary>
        private void ReadOptionalFile()
        {
            // Without an Excel option config the option file is ignored silently and _officeOption
            // stays null.
            var oc = this._config.ExcelOptionConfig;
            if (oc == null)
            {
                return;
            }

            // Writes the option file path into the shared config object before it is handed to
            // ExcelOption.
            oc.Path = this._param.OptionFile;
            // Keys are case-insensitive, so FR parameter names from the option file match
            // regardless of casing.
            Dictionary<string, string> fropt = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            this._officeOption = new ExcelOption(oc);
            fropt.AddRange(this._officeOption.OptionData);
            this._param.SetFRParameters(fropt);
        }

        /// <summary>
        /// Decompression of zip file.
        /// </summary>
        /// <param name="zipFile">Zip compression file path.</param>
        /// <param name="destFolder">Destination folder.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>The destination folder.</returns>
        private string DecompressZipFile(string zipFile, string destFolder, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var keyf = this._param.KeyFile;
            // Reads version.json from the zip without decrypting; a null result passes a null
            // version to the key lookup.
            var ver = GetCollectVersionInfo(zipFile);
            var dkey = AuthenticationFileMng.GetDecryptKeyFromKeyFile(keyf, ver?.Version);
            // An empty key stops here, before Decompress.Run is attempted.
            if (string.IsNullOrEmpty(dkey))
            {
                throw new GeneratorUnexpectedException(Resources.MsgErrorInvalidRSAKey);
            }

            Decompress.Run(zipFile, destFolder, dkey, cancellationToken);
            return destFolder;
        }

        /// <summary>
        /// Create a compare between the base and the compare(or designated data file as needed).
        /// </summary>
        /// <param name="basePath">Base path.</param>
        /// <param name="comparePath">Compare path.</param>
        /// <param name="outputPath">Output path.</param>
        /// <param name="cancellationToken"></param>
        private void CreateCompare(string basePath, string comparePath, string outputPath, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Order is base then compare; an empty path is simply left out of the list.
            List<string> paths = new List<string>();
            if (!string.IsNullOrEmpty(basePath))
            {
                paths.Add(basePath);
            }

            if (!string.IsNullOrEmpty(comparePath))
            {
                paths.Add(comparePath);
            }

            try
            {
                using (var cmp = new Compare())
                {
                    cmp.Exec(paths, outputPath, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CompareException(Resources.MsgErrorCompareFailed + " (base: " + basePath + ") / compare: " + comparePath, e);
            }
        }

        private void ValidateMatchDesign(string resultJson, string designTarget)
        {
            if (string.IsNullOrEmpty(resultJson))
            {
                throw new ArgumentException(Resources.MsgErrorResultJsonIsNullOrEmpty);
            }

            // The result json must exist even when no design target is set, so a zip without it
            // fails here.
            if (!File.Exists(resultJson))
            {
                throw new GeneratorReportException(Resources.MsgErrorResultJsonNotFound + " (" + resultJson + ")");
            }

            if (string.IsNullOrEmpty(designTarget))
            {
                return;
            }

            string rstTarget = null;
            using (var fsr = new FileStream(resultJson, FileMode.Open, FileAccess.Read))
            {
                // Only the Target property is used; property names match case-insensitively and
                // the value is trimmed.
                rstTarget = JsonSerializer.Deserialize<ResultHeader>(fsr, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = true,
                }).Target?.Trim();
            }

            // Comparison ignores case, so a stored " sales " matches the target "Sales".
            if (!string.Equals(rstTarget, designTarget, StringComparison.OrdinalIgnoreCase))
            {
                throw new GeneratorReportException(Resources.MsgErrorDesignNotSupported);
            }
        }

        private async Task PrintReportAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The current directory is process-wide state; it is switched to the executable's
            // folder during printing and restored in the finally block.
            var dir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(AssemblyMng.Executing.LocationDir);

            try
            {
                using (var mng = new FReportMng(this._param))
                {
                    var config = mng.TargetDesignConfig;
                    // Missing OpenXml settings are created, Creator and LastModifiedBy are filled
                    // with the current user only when null, and then the option file's report info
                    // overwrites them.
                    if (config != null)
                    {
                        var openxmlSettings = config.DefaultOpenXmlSettings;
                        if (openxmlSettings == null)
                        {
                            openxmlSettings = new OfficeReportConfig();
                            config.DefaultOpenXmlSettings = openxmlSettings;
                        }

                        if (openxmlSettings.Creator == null)
                        {
                            openxmlSettings.Creator = AssemblyMng.CurrentUserName;
                        }

                        if (openxmlSettings.LastModifiedBy == null)
                        {
                            openxmlSettings.LastModifiedBy = AssemblyMng.CurrentUserName;
                        }

                        // Overwrite common info with the report info of the option file.
                        if (this._officeOption != null)
                        {
                            openxmlSettings.Overwrite(this._officeOption.ReportInfo);
                        }
                    }

                    // The FR parameters, including any loaded from the option file, are added just
                    // before printing.
                    mng.AddRangeFRParam(this._param.FRParameters);
                    await mng.PrintAsync(cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (TorvaTra.RALTALIX.FRDesignCore.Exceptions.LoadDesignException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GeneratorReportException(Resources.MsgErrorGenerateReportFailed + "\r\n" + e.Message);
            }
            finally
            {
                Directory.SetCurrentDirectory(dir);
            }
        }

        private static string CreateFolder(string path)
        {
            var folder = path;
            // A named system mutex serializes folder name selection across processes, waiting up
            // to 60 seconds before giving up.
            using (var mutex = new Mutex(false, "torvatra.ssd-assistance_generator.create_folder"))
            {
                if (mutex.WaitOne(60000, false))
                {
                    try
                    {
                        // Tries path, then path(1) up to path(99), 100 names in all; when all
                        // exist, it throws.
                        for (var i = 0; i < 100; i++)
                        {
                            if (!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                                return folder;
                            }

                            folder = $"{path}({i + 1})";
                        }

                        throw new GeneratorUnexpectedException(Resources.MsgErrMaxTempFolder);
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }

                // Reached only when the mutex wait timed out.
                throw new GeneratorUnexpectedException(Resources.MsgErrCreateTempFolderDenied + " (" + folder + ")");
            }
        }

        /// <summary>
        /// Deletes recursively; a null, empty or already missing path is ignored.
        /// </summary>
        private static void DeleteFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        private void WriteProgress(string msg)
        {
            this.WriteProgress(ProgressStatus.Info, msg);
        }

        private void WriteProgressError(string msg)
        {
            this.WriteProgress(ProgressStatus.Error, msg);
        }

        /// <summary>
        /// Does nothing when there are no subscribers; otherwise handlers run synchronously on the
        /// calling thread.
        /// </summary>
        private void WriteProgress(ProgressStatus status, string msg)
        {
            if (ProgressEventHandler == null)
            {
                return;
            }

            ProgressEventHandler(this, new ProgressEventArgs()
            {
                Status = status,
                Message = msg,
            });
        }

        /// <summary>
        /// Returns null when the zip is missing or has no version.json entry; the entry is copied
        /// to memory and deserialized with case-insensitive names.
        /// </summary>
        public static CollectVersionInfo GetCollectVersionInfo(string zip)
        {
            if (string.IsNullOrEmpty(zip) || !File.Exists(zip))
            {
                return null;
            }

            using (var archive = ZipFile.OpenRead(zip))
            {
                var entry = archive.GetEntry(VersionJsonFileName);
                if (entry == null)
                {
                    return null;
                }

                using (var ms = new MemoryStream()) 
                {
                    using (var stream = entry.Open())
                    {
                        stream.CopyTo(ms);
                    }

                    return JsonSerializer.Deserialize<CollectVersionInfo>(ms.ToArray(), new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });
                } 
            }
        }

        /// <summary>
        /// Set default value.
        /// </summary>
        private void SetDefault()
        {
            // With no config, the parameter's own commands are kept; non-empty configured commands
            // replace them.
            if (this._config == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(this._config.BeforeCommand))
            {
                this._param.SetBeforeCommand(this._config.BeforeCommand);
            }

            if (!string.IsNullOrEmpty(this._config.AfterCommand))
            {
                this._param.SetAfterCommand(this._config.AfterCommand);
            }
        }

        /// <summary>
        /// The result sits beside the zip; an empty extension leaves the name without a dot, and a
        /// design name is joined to it with an underscore.
        /// </summary>
        public static string GetDefaultOutputFileName(string zip, string ext, string designName)
        {
            var dir = Path.GetDirectoryName(zip);
            var bname = Path.GetFileNameWithoutExtension(zip);
            if (!string.IsNullOrEmpty(designName))
            {
                bname = designName + "_" + bname;
            }

            var exts = string.IsNullOrEmpty(ext) ? string.Empty : "." + ext;
            return Path.Combine(dir, bname + exts);
        }

        /// <summary>
        /// Returns false for an empty or missing path or an unreadable config, so the shown paths
        /// never return null.
        /// </summary>
        public static bool? IsCompare(string designConfigFile)
        {
            if (string.IsNullOrEmpty(designConfigFile))
            {
                return false;
            }

            if (!File.Exists(designConfigFile))
            {
                return false;
            }

            var conf = DesignConfig.ReadConfig(designConfigFile);
            return conf?.IsCompare ?? false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Each subscriber is removed one by one, so the controller no longer holds
                    // references to them.
                    if (this.ProgressEventHandler != null)
                    {
                        foreach (var action in ProgressEventHandler.GetInvocationList())
                        {
                            ProgressEventHandler -= (EventHandler<ProgressEventArgs>)action;
                        }

                        this.ProgressEventHandler = null;
                    }
                }

                this.disposedValue = true;
            }
        }

        /// <summary>
        /// On the finalizer path only the disposed flag is set; handlers are not touched.
        /// </summary>
        ~GeneratorCtl()
        {
            // Do not change it. Place the cleaning code in the Dispose(bool disposing) method.
            this.Dispose(false);
        }

        // The code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change it. Place the cleaning code in the Dispose(bool disposing) method.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Cmd(string cmd)
        {
            // The command output is reported as progress; empty output is replaced by a message
            // followed by the command text.
            var res = ProcessUtil.CmdExecute(cmd, -1);
            if (string.IsNullOrEmpty(res))
            {
                res = Resources.MsgInfoExecutedCommand + "\r\n" + cmd;
            }

            this.WriteProgress(res);
        }
    }
}
