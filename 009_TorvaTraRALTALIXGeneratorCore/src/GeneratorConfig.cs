/*
 * Loads the generator settings from a JSON file into a GeneratorConfig through
 * DataContractJsonSerializer, mapping each JSON key named in a DataMember attribute onto the
 * matching property. The parameterless ReadConfig finds the file next to the executing assembly
 * and passes it to ReadConfig(path). That overload deserializes the file, fills two message-label
 * defaults and wraps read failures in GeneratorConfigException. Each call builds a new object;
 * nothing is cached or shared between calls.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Options;
using TorvaTra.RALTALIX.Generator.Core.Properties;

namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// Only properties marked DataMember are read from the JSON. The serializer does not run
    /// constructors, so a key missing from the file leaves its property at the type default:
    /// Timeout becomes 0, each bool false and each string null.
    /// </summary>
    [DataContract]
    public class GeneratorConfig
    {
        /// <summary>
        /// 設定ファイル名
        /// </summary>
        public const string ConfigFileName = "GeneratorConfig.json";

        /// <summary>
        /// Json Optiongeneratorの出力処理のタイムアウト(ms)、-1を指定するとタイムアウトなし
        /// </summary>
        [DataMember(Name = "Timeout")]
        public int Timeout { get; set; }

        /// <summary>
        /// 拡張オプションファイルが作れるかどうか、trueでオプションファイルを作る、Default = false=作らない
        /// </summary>
        [DataMember(Name = "EnableOptionFile")]
        public bool EnableOptionFile { get; set; }

        /// <summary>
        /// Json OptionGeneratorを起動する前に実行する処理、%TempFolder%やその他コマンドライン
        /// </summary>
        [DataMember(Name = "BeforeCommand")]
        public string BeforeCommand { get; set; }

        /// <summary>
        /// Json OptionGeneratorを実行した後に実行する処理、%TempFolder%やその他コマンドライン
        /// </summary>
        [DataMember(Name = "AfterCommand")]
        public string AfterCommand { get; set; }

        /// <summary>
        /// オプションファイルを作る場合のラベル名
        /// </summary>
        [DataMember(Name = "OptionFileLabel")]
        public string OptionFileLabel { get; set; }

        /// <summary>
        /// メッセージを出す場合にオプションファイルが帳票の設定か編集セットの編集なのかを伝えるための名前、
        /// OptionFileLabelの%OPTIONFILEで置き換えられる
        /// </summary>
        [DataMember(Name = "OptionFileLabelInMessage")]
        public string OptionFileLabelInMessage { get; set; }

        /// <summary>
        /// デザインを選択するラベル名
        /// </summary>
        [DataMember(Name = "DesignLabel")]
        public string DesignLabel { get; set; }

        /// <summary>
        /// デザインを選ぶ場合にデザインが帳票の設定か編集セットの編集なのかを伝えるための名前
        /// DesignLabelの%DESIGNTYPEで置き換えられる
        /// </summary>
        [DataMember(Name = "DesignInMessage")]
        public string DesignInMessage { get; set; }

        /// <summary>
        /// オプションファイルタイプを選択するラベル名
        /// </summary>
        [DataMember(Name = "ReportTypeLabel")]
        public string ReportTypeLabel { get; set; }

        /// <summary>
        /// オプションファイルタイプを選択するラベル名
        /// </summary>
        [DataMember(Name = "ReportTypeInMessage")]
        public string ReportTypeInMessage { get; set; }

        /// <summary>
        /// ヘルプファイルのパス
        /// </summary>
        [DataMember(Name = "HelpFilePath")]
        public string HelpFilePath { get; set; }

        /// <summary>
        /// デザインファイルから拡張オプションファイルを作る場合に自動的にデザインファイルとデフォルトの
        /// 出力ファイル名を作るかどうか、 Default = false = 作らない
        /// </summary>
        [DataMember(Name = "AutoInputOutputFile")]
        public bool AutoInputOutputFile { get; set; }

        /// <summary>
        /// デザインファイルから拡張オプションファイルを作る場合にデザインファイルとデフォルトの出力ファイル名を作る際にファイル名後ろにデザインの名前を追加するかどうか
        /// Default = false = 設定しない
        /// </summary>
        [DataMember(Name = "AddDesignNameToOutputFileName")]
        public bool AddDesignNameToOutputFileName { get; set; }

        /// <summary>
        /// オプション生成ツールで使うテンポラリフォルダーのパス、指定しないと過去に作ったオプションファイル流用されない
        /// 空フォルダーでなくてはいけない
        /// </summary>
        [DataMember(Name = "TempFolder")]
        public string TempFolder { get; set; }

        /// <summary>
        /// オプション生成ツールに読み込ませるデザインファイルのフォルダーのパス、指定なしの場合はフォルダー
        /// ダイアログを表示する
        /// </summary>
        [DataMember(Name = "DesignsFolder")]
        public string DesignsFolder { get; set; }

        /// <summary>
        /// オプション生成ツールで作ったテンポラリフォルダーを削除するかどうか。trueは削除しない。Default = false = 削除する
        /// </summary>
        [DataMember(Name = "DeleteTempFolder")]
        public bool DeleteTempFolder { get; set; }

        /// <summary>
        /// Nested settings object read from the "ExcelOptionConfig" key; it stays null when that
        /// key is missing from the JSON or set to null.
        /// </summary>
        [DataMember(Name = "ExcelOptionConfig")]
        public ExcelOptionConfig ExcelOptionConfig { get; set; }

        /// <summary>
        /// The path is ConfigFileName joined to AssemblyMng.Executing.LocationDir, so the file must
        /// sit in that directory; all failures surface from the overload below.
        /// </summary>
        public static GeneratorConfig ReadConfig()
        {
            // 自プログラム位置のGeneratorConfigファイルを指定
            return ReadConfig(Path.Combine(AssemblyMng.Executing.LocationDir, ConfigFileName));
        }

        /// <summary>
        /// Reads the file read-only and deserializes it, then replaces empty message labels with
        /// resource defaults. The caller gets either a filled config or a GeneratorConfigException.
        /// </summary>
        public static GeneratorConfig ReadConfig(string path)
        {
            // This check sits before the try block, so its exception has no inner exception and is
            // not rewrapped with the path suffix.
            if( string.IsNullOrEmpty( path ) )
            {
                throw new GeneratorConfigException( Resources.MsgErrorEmptyConfigPath );
            }

            try
            {
                GeneratorConfig config;
                using ( FileStream fs = new FileStream( path, FileMode.Open, FileAccess.Read ) )
                using ( var r = new StreamReader( fs, new UTF8Encoding( false ) ) )
                {
                    var serializer = new DataContractJsonSerializer( typeof( GeneratorConfig ) );
                    fs.Position = 0;
                    // Deserializes straight from the file stream; a malformed or unreadable file
                    // throws here and is reported by the catch below.
                    config = (GeneratorConfig) serializer.ReadObject( fs );
                }

                // Missing or empty labels fall back to resource defaults, so
                // OptionFileLabelInMessage and ReportTypeInMessage are never null or empty on
                // return; DesignInMessage and the other strings get no such default.
                if( string.IsNullOrEmpty( config.OptionFileLabelInMessage ) )
                {
                    config.OptionFileLabelInMessage = Resources.DefaultOptionFileLabelName;
                }

                if( string.IsNullOrEmpty( config.ReportTypeInMessage ) )
                {
                    config.ReportTypeInMessage = Resources.DefaultReportTypeLabelName;
                }

                return config;
            }
            catch( Exception ex )
            {
                // Every exception inside the try becomes a GeneratorConfigException whose message
                // ends with the path in parentheses, with the original kept as the inner
                // exception. This covers a missing file, a deserialization error, or a null result
                // dereferenced at the default checks.
                throw new GeneratorConfigException( Resources.MsgErrorFailedReadConfig + @" (" + path + @")", ex );
            }
        }
    }
}
