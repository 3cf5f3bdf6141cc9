using FastReport;
using TorvaTra.RALTALIX.FRDesignConfig;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;
using TorvaTra.RALTALIX.FRDesignCore.Exceptions;
using TorvaTra.RALTALIX.FRDesignCore.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace TorvaTra.RALTALIX.FRDesignCore
{
    /// <summary>
    /// Prints one design with the unpacked data of a collection and exports it to the output file.
    /// The design is a .frx report with its settings in a .json of the same name beside it.
    /// </summary>
    public class FReportMng : IDisposable
    {
        /// <summary>
        /// Collected data file in the data folder.
        /// </summary>
        private const string DataFileName = "raltalix_data.xml";

        /// <summary>
        /// Compare result in the data folder, present after a comparison.
        /// </summary>
        private const string CompareFileName = "compare.xml";

        private readonly FROptionArgs _args;

        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly string _reportFile;

        private Report _report;

        private bool disposedValue;

        /// <summary>
        /// Settings of the design (.json), or null when the design has none.
        /// </summary>
        public DesignConfig TargetDesignConfig { get; private set; }

        /// <summary>
        /// Finds the design (the path as given, else with ".json", else with ".frx", as
        /// FROptionArgs does) and reads its settings.
        /// </summary>
        /// <param name="args">Design, data folder, output file, format and parameters.</param>
        public FReportMng(FROptionArgs args)
        {
            _args = args;
            AddRangeFRParam(args.Parameters);

            string design = args.DesignFile;
            if (!string.IsNullOrEmpty(design) && !File.Exists(design))
            {
                design = File.Exists(design + ".json") ? design + ".json" : design + ".frx";
            }
            if (string.IsNullOrEmpty(design) || !File.Exists(design))
            {
                throw new LoadDesignException(Resources.Msg_Err_ReadDesignFileNotExists + " (" + args.DesignFile + ")");
            }

            // "X.W1.json" and "X.W1.frx" are the two files of design "X.W1".
            string name = ConfigEx.RemoveDesignFileExtension(design);
            _reportFile = name + ".frx";
            if (File.Exists(name + ".json"))
            {
                TargetDesignConfig = DesignConfig.ReadConfig(name + ".json");
            }
        }

        /// <summary>
        /// Adds report parameters; a name given again takes the later value.
        /// </summary>
        public void AddRangeFRParam(Dictionary<string, string> parameters)
        {
            foreach (var item in parameters)
            {
                _parameters[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Loads the design, registers the data, sets the parameters, prepares the report and
        /// exports it to OutFile in ExportType with the design's settings.
        /// </summary>
        public Task PrintAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() => Print(cancellationToken), cancellationToken);
        }

        private void Print(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            _report?.Dispose();
            _report = new Report();
            try
            {
                _report.Load(_reportFile);
            }
            catch (Exception ex)
            {
                throw new LoadDesignException(ex.Message + " (" + _reportFile + ")", ex);
            }

            // Without a data folder the design is printed with no data.
            if (!string.IsNullOrEmpty(_args.DataDir))
            {
                _report.RegisterData(ReadData(Path.Combine(_args.DataDir, DataFileName)));
                string compare = Path.Combine(_args.DataDir, CompareFileName);
                if (File.Exists(compare))
                {
                    _report.RegisterData(ReadData(compare));
                }
            }

            foreach (var item in _parameters)
            {
                _report.SetParameterValue(item.Key, item.Value);
            }

            cancellationToken.ThrowIfCancellationRequested();
            if (!_report.Prepare())
            {
                throw new CreateReportException(Resources.Msg_Err_UnexpectedErrorOccurred);
            }

            cancellationToken.ThrowIfCancellationRequested();
            using (var export = new FRExport(_args.ExportType, TargetDesignConfig))
            {
                export.Execute(_report, _args.OutFile, null);
            }
        }

        /// <summary>
        /// Reads an XML data file into tables, one for each kind of element, related as the
        /// elements nest.
        /// </summary>
        private static DataSet ReadData(string path)
        {
            try
            {
                var data = new DataSet();
                data.ReadXml(path);
                return data;
            }
            catch (Exception ex)
            {
                throw new DataAccessException(string.Format(CultureInfo.CurrentCulture, Resources.Msg_Err_ReadDataSourceFailed, path)
                    + "\r\n" + ex.Message, ex);
            }
        }

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _report?.Dispose();
                    _report = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
