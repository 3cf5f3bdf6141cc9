using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;

namespace TorvaTra.RALTALIX.FRDesignCore
{
    /// <summary>
    /// fr -data:data file(folder) path -in:design file path -out:report file path -format:report type with dll(name) -parameters: design parameters -debug
    /// <para>or</para>
    /// fr -data:data file(folder) path -in:design file path -out:report file path -format:report type with dll(name) -debug -parameters:parameter-name:value|parameter-name:value
    /// <para>or</para>
    /// fr -p data:data file(folder) path -i design file path -o report file path -f report type with dll(name) -d -p:parameter-name:value|parameter-name:value
    /// <para>or</para>
    /// fr -p "data file(folder) path" -i "design file path" -o "report file path" -f "report type" -d -p:"param 1:param 2:param 3|param 4:param 5:param 6"
    /// </summary>
    public class FROptionArgs
    {
        protected const string PARAM_DATA = "data";
        protected const string PARAM_IN = "in";
        protected const string PARAM_OUT = "out";
        protected const string PARAM_FORMAT = "format";
        protected const string PARAM_PARAMETERS = "params";
        protected const string PARAM_DETAIL_LOG = "debug";
        protected const string PARAM_OPEN_AFTER_EXPORT = "open";

        /// <summary>
        /// Design file(.frx or .json)
        /// </summary>
        public string DesignFile { get; set; }
        /// <summary>
        /// Design config file(.json) installing directory
        /// </summary>
        public string DesignConfigFile { get; protected set; }

        /// <summary>
        /// data file directory.
        /// </summary>
        public string DataDir { get; set; }
        /// <summary>
        /// Output file name
        /// </summary>
        public string OutFile { get; set; }
        /// <summary>
        /// Export report format
        /// </summary>
        public FRExportType ExportType { get; set; }
        /// <summary>
        /// Flag for detail error log
        /// </summary>
        public bool DetailLogOut { get; set; }
        /// <summary>
        /// Open file after export if true
        /// </summary>
        public bool OpenAfterExport { get; set; }
        /// <summary>
        /// Design parameters(Key is parameter name, Value is parameter value)
        /// 1st: program version of the program creation
        /// 2nd: program release date of the program to be created
        /// </summary>
        public Dictionary<string, string> Parameters {get { return _parameters; }}

        /// <summary>
        /// Maps each option name to every value given after it. Tokens seen before the first option
        /// are stored under the empty name.
        /// </summary>
        protected Dictionary<string, List<string>> _paramMap = new Dictionary<string, List<string>>();
        private Dictionary<string,string> _parameters = new Dictionary<string, string>();

        public FROptionArgs()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">Option parameters with GUI screen</param>
        public FROptionArgs(string[] args)
        {
            // Parsing must run before SetProperties, because every setter reads from _paramMap.
            ParseCommandLine(args);
            SetProperties();
        }

        /// <summary>
        /// Add a Option parameter
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <param name="value">Parameter value</param>
        protected void AddParam(string paramName, string value)
        {

            if (!_paramMap.ContainsKey(paramName))
            {
                _paramMap.Add(paramName, new List<string>());
            }
            _paramMap[paramName].Add(value);
        }

        /// <summary>
        /// exsists parameter
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <returns>result</returns>
        public bool HasParam(string paramName)
        {
            return _paramMap.ContainsKey(paramName);
        }

        /// <summary>
        /// get of the report inquiring is what
        /// </summary>
        /// <returns>windows | linux | aws | vmware</returns>
        public string GetDesignTarget()
        {
            string filePath = DesignFile;
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }
            string ext = ConfigEx.RemoveDesignFileExtension(filePath);
            String target = null;
            if (Regex.IsMatch(ext, @".+\.W\d+$", RegexOptions.IgnoreCase))
            {
                target = "windows";
            }
            else if (Regex.IsMatch(ext, @".+\.L\d+$", RegexOptions.IgnoreCase))
            {
                target = "linux";
            }
            else if (Regex.IsMatch(ext, @".+\.AWS\d+$", RegexOptions.IgnoreCase))
            {
                target = "aws";
            }
            else if (Regex.IsMatch(ext, @".+\.VM\d+$", RegexOptions.IgnoreCase))
            {
                target = "vmware";
            }
            return target;

        }

        /// <summary>
        /// Parse command line arguments
        /// GUI versionの場合は、独自モデルはいったんList化してから設定する
        /// </summary>
        /// <param name="args">command line arguments</param>
        public virtual void ParseCommandLine(string[] args)
        {
            if (args == null)
            {
                return;
            }

            // Matches "-name" or "-name:value". The name stops at the first space or colon, so in
            // "-params:a:b" the name is "params" and the value is "a:b".
            Regex regex = new Regex("^-([^ :]+)(?::)?(.*)");
            // Declared outside the loop so that a bare token is added to the option that came
            // before it. For example, "-in my file" stores "my" and "file" under "in".
            string paramName = "";
            foreach (string str in args)
            {
                string paramValue = "";
                //check if str format is -paramName:value   
                Match m = regex.Match(str);
                if (m.Success)
                {
                    paramName = m.Groups[1].Value;
                    paramValue = m.Groups[2].Value;
                }
                else
                {
                    paramValue = str;
                }
                if (!_paramMap.ContainsKey(paramName))
                {
                    _paramMap.Add(paramName, new List<string>());
                }
                _paramMap[paramName].Add(paramValue);
            }
        }
        /// <summary>
        /// Append judgement and variable to set
        /// </summary>
        protected virtual void SetProperties()
        {

            if (_paramMap == null || _paramMap.Count == 0)
            {
                return;
            }

            // The order matters: a missing or unresolvable design file throws here, before the
            // other options are checked.
            SetDesignFile();
            SetDataDir();
            SetOutFile();
            SetExportType();
            SetParameters();            

            // Flags depend only on whether the option is present, so "-debug:false" still turns on
            // the detail log.
            if (HasParam(PARAM_DETAIL_LOG))
            {
                DetailLogOut = true;
            }
            if (HasParam(PARAM_OPEN_AFTER_EXPORT))
            {
                OpenAfterExport = true;
            }

        }


        /// <summary>
        /// Set 'DesignFile' variable
        /// </summary>
        protected virtual void SetDesignFile()
        {
            try
            {
                string val = GetValue(PARAM_IN);
                if (string.IsNullOrEmpty(val))
                {
                    throw CreateArgumentErrorException(PARAM_IN);
                }

                // Relative paths are resolved against the executable's folder, not the current
                // directory.
                val = FileSystemUtil.ToFullPath(val);
                // When the path does not exist as given, ".json" is tried first, then ".frx". Both
                // names are checked on the same base path.
                if (!File.Exists(val))
                {//Not exists, Check exists json file
                    string tmpVal = val + ".json";
                    if (File.Exists(tmpVal))
                    {
                        DesignFile = tmpVal;
                    }
                    else
                    {
                        tmpVal = val + ".frx";
                        if (File.Exists(tmpVal))
                        {
                            DesignFile = tmpVal;
                            return;
                        }
                        // This ArgumentException is passed through unchanged by the catch below.
                        // Only other failures are wrapped as an invalid "in" parameter.
                        throw new ArgumentException(Properties.Resources.Msg_Err_ReadDesignFileNotExists + " (" + val + ")");
                    }
                }
                else
                {
                    DesignFile = val;
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CreateArgumentErrorException(PARAM_IN, ex);
            }
        }

        /// <summary>
        /// Set 'DataDir' variable
        /// </summary>
        protected void SetDataDir()
        {
            try
            {
                string val = GetValue(PARAM_DATA);
                if (string.IsNullOrEmpty(val))
                {
                    return;
                }
                // Whether the folder exists is not checked here. A missing "data" option leaves
                // DataDir null.
                val = FileSystemUtil.ToFullPath(val);
                DataDir = val;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CreateArgumentErrorException(PARAM_DATA, ex);
            }
        }

        /// <summary>
        /// Set 'OutFile' variable
        /// </summary>
        protected void SetOutFile()
        {
            try
            {
                string val = GetValue(PARAM_OUT);
                if (string.IsNullOrEmpty(val))
                {
                    throw CreateArgumentErrorException(PARAM_OUT);
                }
                val = FileSystemUtil.ToFullPath(val);
                OutFile = val;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CreateArgumentErrorException(PARAM_OUT, ex);
            }
        }

        /// <summary>
        /// Set 'ExportType' variable
        /// </summary>
        protected void SetExportType()
        {
            FRExportType exType = FRExportType.PDF;
            string val = GetValue(PARAM_FORMAT);
            // With no format given, the export type defaults to PDF.
            if (string.IsNullOrEmpty(val))
            {//Format is none
                ExportType = exType;
                return;
            }
            // The value is upper-cased before the enum lookup, so "pdf" matches PDF. Numeric
            // strings also parse, even if they match no defined member.
            if (!Enum.TryParse<FRExportType>(val.ToUpper(CultureInfo.CurrentCulture)
                , out exType))
            {
                throw CreateArgumentErrorException(PARAM_FORMAT);
            }

            ExportType = exType;
        }

        /// <summary>
        /// Set FastReport's parameters
        /// </summary>
        protected void SetParameters()
        {
            // Each value given for "params" is handled separately. Values split by spaces in the
            // original arguments arrive here as separate entries.
            List<string> paramList = GetValueList(PARAM_PARAMETERS);
            if (paramList == null)
            {
                return;
            }
            //:で分割した先頭は名前、以下は値にする
            foreach (string pParam in paramList)
            {
                // The first piece is the name and the rest is joined back with ':' as the value.
                // For example, "Ver:1:2" becomes Ver = "1:2". An entry with no ':' at all is
                // rejected.
                string[] prms = pParam.Split(new char[] { ':' });
                string pName = "";
                string pValue = "";
                if (prms.Length > 1)
                {
                    for (int i = 0; i < prms.Length; i++)
                    {
                        if (i == 0)
                        {//最初
                            pName = prms[i];
                        }
                        else
                        {
                            if (i > 1)
                            {
                                pValue += ":";
                            }
                            pValue += prms[i];
                        }
                    }
                }
                else
                {
                    throw CreateArgumentErrorException(PARAM_PARAMETERS);
                }

                // When the same name appears again, the later value overwrites the earlier one.
                UpdateFRParameter(pName, pValue);
            }
        }

        /// <summary>
        /// Get boolean type option parameter
        /// </summary>
        /// <param name="paramName">parameter name</param>
        /// <returns>getted option parameter value</returns>
        protected bool? GetBoolProperty(String paramName)
        {
            return GetBoolProperty(paramName, null);
        }

        /// <summary>
        /// Get boolean type option parameter
        /// </summary>
        /// <param name="paramName">parameter name</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>getted option parameter value</returns>
        protected bool? GetBoolProperty(String paramName, bool? defaultValue)
        {
            string val = GetValue(paramName);
            if (string.IsNullOrEmpty(val))
            {
                return defaultValue;
            }
            bool result;
            if (!Boolean.TryParse(val, out result))
            {
                throw CreateArgumentErrorException(paramName);
            }
            return result;
        }
        /// <summary>
        /// Get option parameter value with list
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <returns>Getted Parameter value with list</returns>
        protected List<string> GetValueList(string paramName)
        {
            if (string.IsNullOrEmpty(paramName) || !_paramMap.ContainsKey(paramName))
            {
                return null;
            }
            return _paramMap[paramName];

        }

        /// <summary>
        /// Get option parameter value
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <returns>Getted Parameter value</returns>
        protected string GetValue(string paramName)
        {
            StringBuilder val = new StringBuilder();
            List<string> paramList = GetValueList(paramName);
            if (paramList == null)
            {
                return null;
            }
            foreach (string v in paramList)
            {
                val.Append(v);
                val.Append(' ');
            }
            if (paramList.Count() > 0)
            {
                // Drops the trailing space added after the last value.
                val.Remove(val.Length - 1, 1);
            }
            
            return val.ToString();
        }

        /// <summary>
        /// Generate a ArgumentException instance
        /// </summary>
        /// <param name="paramName">Reason  parameter name</param>
        /// <returns>Instance</returns>
        protected virtual Exception CreateArgumentErrorException(string paramName)
        {
            return new ArgumentException(Properties.Resources.Msg_Err_InvalidParameter, paramName);
        }

        /// <summary>
        /// Generate a ArgumentException instance
        /// </summary>
        /// <param name="paramName">Reason  parameter name</param>
        /// <param name="innerEx">Exception for in- a ner exception</param>
        /// <returns>Instance</returns>
        protected virtual Exception CreateArgumentErrorException(string paramName, Exception innerEx)
        {
            return new ArgumentException(Properties.Resources.Msg_Err_InvalidParameter, paramName, innerEx);
        }

        /// <summary>
        /// update a design parameter value
        /// </summary>
        /// <param name="key">parameter name</param>
        /// <param name="value"></param>
        public void UpdateFRParameter(string key, string value)
        {
            if (_parameters == null)
            {
                _parameters = new Dictionary<string, string>();
            }

            // Adds a new key or overwrites an existing one, so the last value given for a name is
            // the one kept.
            if (!_parameters.ContainsKey(key))
            {
                _parameters.Add(key, value);
            }
            else
            {
                _parameters[key] = value;
            }
        }

    }
}
