/*
 * Turns the generator's command-line arguments into typed settings. The constructor first fills
 * the inherited _paramMap with every value found, keyed by each option's full name, and
 * SetProperties then copies those values into the path and command properties. Short aliases such
 * as -z and full names such as --zip are both accepted: a value option takes the next argument,
 * while flag options can be joined in one token. Internal setters, OptimizeValue and
 * ValidateSetExportTypeFromStrExportType can adjust the values later. BeforeCommand and
 * AfterCommand build their shell line each time they are read, so they use the current property
 * values.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;

using System.Linq;
using TorvaTra.RALTALIX.FRDesignCore;

using TorvaTra.RALTALIX.Generator.Core.Properties;
using TorvaTra.RALTALIX.Generator.Core.Extensions;

namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// ジェネレータで使用するパラメータクラス
    /// </summary>
    public class GeneratorParameter : FROptionArgs
    {
        /// <summary>
        /// ヘルプ
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamHelp = ("help", "h", true);

        /// <summary>
        /// 帳票出力対象のZIPファイルを指定する
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamZipFile = ("zip", "z", true);

        /// <summary>
        /// 実行するコマンドを指定する
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorBeforeCommand = ("before", "bc", true);

        /// <summary>
        /// 実行するコマンドを指定する
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorAfterCommand = ("after", "ac", true);

        /// <summary>
        /// オプションファイルのパス
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamOptionFile = ("option", "op", true);

        /// <summary>
        /// 帳票定義ファイルのパス
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamDesignFile = ("design", "d", true);

        /// <summary>
        ///  鍵ファイルのパス
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamKeyFile = ("keyfile", "k", true);

        /// <summary>
        /// 帳票の出力タイプ
        /// </summary>
        /// <remarks>BaseFileの場合、指定が無効になります</remarks>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamReportType = ("type", "t", true);

        /// <summary>
        /// 出力フォルダ/ファイルのパス
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamOut = ("out", "o", true);

        /// <summary>
        /// 認証ファイルのパス
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamAuthFile = ("auth", "a", true);
        /// <summary>
        /// 比較対象のZIPファイルを指定する
        /// </summary>
        public static readonly (string fullname, string name, bool isOptionValue) GeneratorParamBaseFile = ("base", "b", true);

        /// <summary>
        /// オプションの名称マップ
        /// </summary>
        protected List<(string fullname, string name, bool isOptionValue)> OptionNameMaps = new List<(string fullname, string name, bool isOptionValue)>()
        {
            // ParseCommandLine(string[]) reads only the options in this list. Every entry takes a
            // value, so with this list the flag branch has no aliases to match, and any unknown
            // single-dash token throws ArgumentException.
            GeneratorParameter.GeneratorParamZipFile, // ZIPファイルのパス
            GeneratorParameter.GeneratorBeforeCommand, // 開始前に実行するコマンドの指定
            GeneratorParameter.GeneratorAfterCommand, // 終了後に実行するコマンドの指定

            GeneratorParameter.GeneratorParamOptionFile, // オプションファイルのパス
            GeneratorParameter.GeneratorParamDesignFile, // 定義ファイルのパス
            GeneratorParameter.GeneratorParamKeyFile, // 鍵ファイルのパス
            GeneratorParameter.GeneratorParamReportType, // 帳票の出力タイプ
            GeneratorParameter.GeneratorParamOut, // 出力先ファイルのパス
            GeneratorParameter.GeneratorParamAuthFile, // 認証ファイルのパス
            GeneratorParameter.GeneratorParamBaseFile, // 比較対象のZIPファイルを指定する
        };

        // FR追加パラメータ
        private Dictionary<string, string> _frParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 帳票出力対象のZIPファイル
        /// </summary>
        public string ZipFile { get; set; }

        /// <summary>
        /// オプションファイル
        /// </summary>
        public string OptionFile { get; set; }

        /// <summary>
        /// 鍵ファイル
        /// </summary>
        public string KeyFile { get; set; }

        /// <summary>
        /// 認証ファイル
        /// </summary>
        public string AuthenticationFile { get; set; }

        /// <summary>
        /// 比較対象のZIPファイル
        /// </summary>
        /// <remarks>"帳票出力結果のフォルダ" と "比較対象のZIPファイル" は、結果レポートJsonファイルの取得に使用します。</remarks>
        public string BaseFile { get; set; }

        /// <summary>
        /// 比較を行うか
        /// </summary>
        /// <remarks>"帳票出力結果のフォルダ" と "比較対象のZIPファイル" は、結果レポートJsonファイルの取得に使用します。</remarks>
        public bool IsCompare { get; set; }

        /// <summary>
        /// 実行するコマンドを指定する
        /// </summary>
        private string _beforeCmd;

        /// <summary>
        /// 実行するコマンドを指定する
        /// </summary>
        private string _afterCmd;

        /// <summary>
        /// 実行前に実行するコマンドライン
        /// </summary>
        /// <remarks>プロパティを先頭に追加したコマンドライン</remarks>
        public string BeforeCommand { get { return GetWithPropertiesSetCommands(this._beforeCmd); } }

        /// <summary>
        /// 実行後に実行するコマンドライン
        /// </summary>
        /// <remarks>プロパティを先頭に追加したコマンドライン</remarks>
        public string AfterCommand { get { return GetWithPropertiesSetCommands(this._afterCmd); } }

        /// <summary>
        /// 帳票の出力タイプを出力する
        /// </summary>
        /// <remarks>BaseFileの場合、無効</remarks>
        public string StrExportType { get; set; }

        /// <summary>
        /// 認証ファイルがインストールされているか
        /// </summary>
        public bool IsInstallAuthenticationFile
        {
            // Checks only whether the auth option appeared in the parsed arguments, not whether
            // the file exists. A trailing -a with no value still counts, because the parser stores
            // a null entry for it.
            get { return this._paramMap.ContainsKey(GeneratorParamAuthFile.fullname); }
        }

        /// <summary>
        /// FRが使用する追加パラメータの内容
        /// </summary>
        public Dictionary<string, string> FRParameters
        {
            // Returns the live dictionary, not a copy, so a caller's changes go straight into this
            // instance. Keys compare case-insensitively.
            get { return this._frParameters; }
        }

        /// <summary>
        /// Excelの出力先ファイル名(拡張子無し)
        /// </summary>
        public string DesignDisplayName { get; set; }

        /// <summary>
        /// 帳票定義ファイルの出力形式毎の拡張子
        /// </summary>
        public string ExportTypeExtension { get; set; }

        /// <summary>
        /// 帳票定義ファイル名(拡張子なし)
        /// </summary>
        public string DesignFileWithoutExtension
        {
            get
            {
                // A null or empty DesignFile is returned unchanged.
                if (string.IsNullOrEmpty(base.DesignFile))
                {
                    return base.DesignFile;
                }

                // Path.GetExtension returns only the last extension, with its dot; for example
                // "report.v2.frx" gives ".frx".
                var extension = Path.GetExtension(base.DesignFile);
                if (string.IsNullOrEmpty(extension))
                {
                    return base.DesignFile;
                }
                else if (string.Equals(extension, ".json", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".frx", StringComparison.OrdinalIgnoreCase))
                {
                    // Only .json and .frx are stripped, in any letter case: "Sales.FRX" gives
                    // "Sales". Other extensions, such as "Sales.xlsx", fall through and the name
                    // is returned whole.
                    return base.DesignFile.Substring(0, base.DesignFile.Length - extension.Length);
                }

                return base.DesignFile;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GeneratorParameter()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="args">コマンド引数</param>
        public GeneratorParameter(string[] args)
        {
            // コンソールへのパラメータを解析する
            ParseCommandLine(args);

            // 解析した情報から処理対象のプロパティを設定する
            SetProperties();
        }

        /// <summary>
        /// パラメータを解析します
        /// </summary>
        /// <param name="args">解析対象のコマンド引数</param>
        /// <exception cref="ArgumentException">不正なパラメータが存在する</exception>
        public override void ParseCommandLine(string[] args)
        {
            // Uses the protected OptionNameMaps, so a subclass that changes that list changes
            // which options are accepted.
            ParseCommandLine(args, OptionNameMaps);
        }

        /// <summary>
        /// パラメータを解析します
        /// </summary>
        /// <param name="args">解析対象のコマンド引数</param>
        /// <param name="options">オプションの名称一覧</param>
        /// <exception cref="ArgumentException">不正なパラメータが存在する</exception>
        public void ParseCommandLine(string[] args, List<(string fullname, string name, bool isOptionValue)> options)
        {
            // With null args or options, the method returns before _paramMap is replaced, so any
            // earlier parse result stays in place.
            if (args == null)
            {
                return;
            }
            if (options == null)
            {
                return;
            }

            // オプション情報を保持するディクショナリー
            _paramMap = new Dictionary<string, List<string>>();

            //値ありオプションのみ
            var optionsWithValue = options.Where(o => o.isOptionValue).Select(o => (o.fullname, o.name)).ToList();
            //値なしオプションのみ
            var optionsWithoutValue = options.Where(o => !o.isOptionValue).Select(o => (o.fullname, o.name)).OrderByDescending(o => o.name.Length).ToList();

            // ディクショナリーにデータを追加する
            void AddParameterDictionary(string name, string value)
            {
                // 既に同じ名称が存在する場合
                if (_paramMap.ContainsKey(name))
                {
                    // ディクショナリーにデータを追加する
                    _paramMap[name].Add(value);
                }
                else
                {
                    // ディクショナリーにデータを追加する
                    _paramMap.Add(name, new List<string>() { value });
                }
            }

            // A single dash followed by letters and digits only, for example "-z" or "-bc". Tokens
            // such as "-out-dir", "-" or a plain value match neither pattern and are skipped.
            Regex regex = new Regex(@"^-([a-zA-Z0-9]+)$");// "-{文字}形式にマッチする対象を格納する(option val の形式)"
            // A double dash followed by letters and digits only, for example "--zip". These are
            // looked up by full name, not by alias.
            Regex regex2 = new Regex(@"^--([a-zA-Z0-9]+)$");// "--{文字}形式にマッチする対象を格納する(option val の形式)"

            // i moves one step for skipped tokens and flags, and two steps for a value option,
            // because the option and its value are consumed together.
            var i = 0;
            while (args.Length > i)
            {
                string argData = args[i];
                // Null or empty entries are skipped without error.
                if (string.IsNullOrEmpty(argData))
                {
                    i++;
                    continue;
                }

                // "-{文字}" 形式にマッチする対象を格納する
                Match match = regex.Match(argData);
                // Value-option aliases are tried first, case-insensitively. When nothing matches,
                // FirstOrDefault returns a tuple with null names, and control moves to the flag
                // branch.
                if (match.Success)
                {
                    // "-" を除いたmatch部分を変数 matchName に格納
                    string matchName = match.Groups[1].Value;

                    // 値アリオプションのエイリアス情報を取得
                    var optionDataWithValue = optionsWithValue.FirstOrDefault(o => string.Equals(o.name, matchName, StringComparison.OrdinalIgnoreCase));
                    // 値アリオプションの場合
                    if (optionDataWithValue.fullname != null || optionDataWithValue.name != null)
                    {
                        // 値を取得するため、インデックス更新
                        i++;

                        // [warning] 値なしオプションの可能性あり
                        if (i >= args.Length)
                        {
                            // ディクショナリーにデータを追加する
                            AddParameterDictionary(optionDataWithValue.fullname, null);
                            // A value option given as the last argument is recorded with a null
                            // value. No arguments remain, so returning here ends parsing exactly
                            // as finishing the loop would.
                            return;
                        }

                        // インデックスから値
                        string data = args[i];

                        // ディクショナリーにデータを追加する
                        AddParameterDictionary(optionDataWithValue.fullname, data);

                        // エイリアスを検索したインデックスを更新
                        i++;
                        // For example, ["-z","a.zip","-o","out"] gives zip:["a.zip"] and
                        // out:["out"]. Repeating -z appends a second value to the same list
                        // instead of replacing the first.
                        continue;
                    }
                    // 値なしオプションの場合
                    else
                    {
                        // 複数指定されている場合、分割
                        string tmpName = matchName;
                        // Flags can be combined in one token. Aliases are tried longest first, and
                        // each alias is removed at most once. With flags "ab" and "a", "-aba"
                        // loses "ab" and then "a", which leaves nothing, so it is accepted. "-aa"
                        // with only flag "a" leaves "a", so it throws.
                        foreach (var optionDataWithoutValue in optionsWithoutValue)
                        {
                            // 値なしオプションの親要素名称
                            string name = optionDataWithoutValue.fullname;

                            // 複数指定されている場合は、エイリアスを削除する
                            string aliasName = optionDataWithoutValue.name;

                            // Unlike the case-insensitive value-alias lookup above, this search is
                            // case-sensitive, so "-A" does not match alias "a".
                            int indexOf = tmpName.IndexOf(aliasName);
                            if (indexOf >= 0)
                            {
                                // 正常終了としてディクショナリーに保存
                                _paramMap[name] = new List<string>() { bool.TrueString };

                                // Only the first occurrence is removed, so the rest of the token
                                // can still be matched against shorter aliases.
                                tmpName = tmpName.Remove(indexOf, aliasName.Length); // エイリアスを除去
                            }
                        }
                        // 1つでもマッチしない場合、例外
                        if (tmpName.Length > 0)
                        {
                            // Leftover characters mean part of the token matched no alias. The
                            // whole original token is added to the message.
                            throw new ArgumentException(Resources.MsgErrorInvalidParameter + $" ({argData})");
                        }

                        // 次の引数へ
                        i++;
                        continue;
                    }
                }
                else
                {
                    // "--{文字}" 形式にマッチする対象を格納する
                    Match match2 = regex2.Match(argData);
                    // "--{文字}" 形式にマッチする対象が存在した場合
                    if (match2.Success)
                    {
                        // "--" を除いたmatch部分を変数 matchName に格納
                        string matchName = match2.Groups[1].Value;
                        // オプションの親情報を取得
                        var optionData = options.FirstOrDefault(o => string.Equals(o.fullname, matchName, StringComparison.OrdinalIgnoreCase));

                        // オプションとして存在している場合
                        if (optionData.fullname != null || optionData.name != null || optionData.isOptionValue)
                        {
                            // オプションの対象名称
                            string name = optionData.fullname;
                            // 値アリオプションの場合
                            if (optionData.isOptionValue)
                            {
                                // arg値取得のため、インデックス更新
                                i++;

                                // [warning] 値なしオプションの可能性あり
                                if (i >= args.Length)
                                {
                                    // ディクショナリーにデータを追加する
                                    AddParameterDictionary(name, null);
                                    // Same rule as the single-dash branch: a trailing value option
                                    // is stored with null, and parsing ends.
                                    return;
                                }

                                // arg値取得
                                string data = args[i];

                                // ディクショナリーにデータを追加する
                                AddParameterDictionary(name, data);

                                // エイリアスを検索したインデックスを更新
                                i++;
                                // For "--name", the lookup searches all options by full name,
                                // case-insensitively. For example, "--OUT file.pdf" stores
                                // out:["file.pdf"].
                                continue;
                            }
                            // 値なしオプションの場合
                            else
                            {
                                // 正常終了としてディクショナリーに保存
                                _paramMap[name] = new List<string>() { bool.TrueString };
                                // 次の引数へ
                                i++;
                                // A flag stores bool.TrueString and replaces any earlier entry, so
                                // repeating it keeps a single value. An unknown "--name" fails
                                // both checks and is skipped without error, unlike an unknown
                                // "-name".
                                continue;
                            }

                        }
                    }
                }

                // "-{文字}" 及び "--{文字}" 形式にマッチしない対象
                // 次の引数へ
                i++;
            }

        }

        /// <summary>
        /// FRの追加パラメターを追加します
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        public void AddFRParameter(string key, string value)
        {
            // null or empty は無視
            if (string.IsNullOrEmpty(key))
            {
                // A null or empty key is ignored. A null value is stored as given.
                return;
            }

            // ディクショナリーがない場合は、生成する
            if (this._frParameters == null)
            {
                // Recreated with the same case-insensitive comparer, so lookups behave as they did
                // with the field initializer.
                this._frParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }

            // 既に存在している場合は、上書きする
            if (this._frParameters.ContainsKey(key))
            {
                // Keys are case-insensitive, so "Title" overwrites a value stored under "title".
                this._frParameters[key] = value;
            }
            else
            {
                this._frParameters.Add(key, value);
            }
        }

        /// <summary>
        /// 出力するファイルのパスを登録する
        /// </summary>
        /// <param name="path">出力するファイル名</param>
        internal void SetOutFile(string path)
        {
            // BeforeCommand and AfterCommand read this inherited OutFile when they build their set
            // commands.
            base.OutFile = path;
        }

        /// <summary>
        /// データフォルダのパスを登録する
        /// </summary>
        /// <param name="dir">設定するフォルダ</param>
        internal void SetDataDir(string dir)
        {
            base.DataDir = dir;
        }

        /// <summary>
        /// 追加パラメータを設定する
        /// </summary>
        /// <param name="dic">追加するパラメータ</param>
        internal void SetFRParameters(Dictionary<string, string> dic)
        {
            this._frParameters.AddRange(dic);
        }

        /// <summary>
        /// 実行前に実行するコマンドの設定
        /// </summary>
        /// <param name="value">コマンド文字列</param>
        internal void SetBeforeCommand(string value)
        {
            // The raw command is stored here. The cd and set prefix is added only when
            // BeforeCommand is read.
            this._beforeCmd = value;
        }

        /// <summary>
        /// 実行後に実行するコマンドの設定
        /// </summary>
        /// <param name="value">コマンド文字列</param>
        internal void SetAfterCommand(string value)
        {
            // Like the before command, the prefix is added when AfterCommand is read.
            this._afterCmd = value;
        }

        /// <summary>
        /// 帳票出力タイプの設定
        /// </summary>
        internal bool ValidateSetExportTypeFromStrExportType()
        {
            // 出力形式の変換
            // string → FRExportType
            if (string.IsNullOrEmpty(StrExportType))
            {
                // An empty StrExportType returns false and leaves ExportType unchanged.
                return false;
            }

            // 文字列→Enum
            if (Enum.TryParse<FRExportType>(StrExportType, true, out FRExportType type))
            {
                // The parse ignores letter case, so "pdf" and "PDF" give the same value.
                // Enum.TryParse also accepts numeric text and comma-separated names.
                ExportType = type;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 一部プロパティの値に対して、補正処理を行います
        /// </summary>
        internal void OptimizeValue()
        {
            // Relative paths resolve against the current working directory; for example,
            // "out\r.pdf" run from C:\work becomes C:\work\out\r.pdf.
            string ToFullPath(string path)
            {
                if (string.IsNullOrEmpty(path))
                {
                    return path;
                }
                else
                {
                    // Path.GetFullPath can throw for a path with invalid characters, and that
                    // exception reaches the caller of OptimizeValue.
                    return Path.GetFullPath(path);
                }
            }
            // Six paths are converted. AuthenticationFile and the stored commands are left as
            // given.
            ZipFile = ToFullPath(ZipFile);
            DesignFile = ToFullPath(DesignFile);
            OutFile = ToFullPath(OutFile);
            OptionFile = ToFullPath(OptionFile);
            KeyFile = ToFullPath(KeyFile);
            BaseFile = ToFullPath(BaseFile);
        }

        /// <summary>
        /// 解析したオプション情報を元に、処理対象のプロパティに情報を登録します
        /// </summary>
        protected override void SetProperties()
        {
            // Each option is read by its full name, so "-z x" and "--zip x" give the same ZipFile.
            // Every property is overwritten with whatever GetValue returns, including for options
            // that were not given.
            this.ZipFile = this.GetOptionValue(GeneratorParamZipFile); // ZIPファイルのパス
            this._beforeCmd = this.GetOptionValue(GeneratorBeforeCommand); // 開始前に実行するコマンドの指定
            this._afterCmd = this.GetOptionValue(GeneratorAfterCommand); // 終了後に実行するコマンドの指定

            this.OptionFile = this.GetOptionValue(GeneratorParamOptionFile); // オプションファイルのパス
            this.DesignFile = this.GetOptionValue(GeneratorParamDesignFile); // 定義ファイルのパス
            this.StrExportType = this.GetOptionValue(GeneratorParamReportType); // 帳票の出力タイプを取得
            this.OutFile = this.GetOptionValue(GeneratorParamOut); // 出力先フォルダ/ファイルのパス
            this.KeyFile = this.GetOptionValue(GeneratorParamKeyFile); // 鍵ファイルのパス
            this.AuthenticationFile = this.GetOptionValue(GeneratorParamAuthFile); // 認証ファイルのパス
            this.BaseFile = this.GetOptionValue(GeneratorParamBaseFile); // 比較対象のZIPファイルのパス
        }

        /// <summary>
        /// 実行するコマンド文字列に、プロパティの設定コマンドを先頭に追加した文字列を取得する
        /// </summary>
        /// <param name="command">実行する文字列</param>
        /// <returns>プロパティの設定コマンドを付加した文字列</returns>
        private string GetWithPropertiesSetCommands(string command)
        {
            // null or empty の場合、そのまま返却
            if (string.IsNullOrEmpty(command))
            {
                // An unset command stays null or empty, with no cd or set prefix, so callers can
                // test it directly.
                return command;
            }

            // cmdの場合、ダブルクォーテーションで囲う必要がある

            // コマンド実行区切り
            var setCommands = string.Empty;
            // With cmd, "&&" runs each part only if the previous one succeeded. Example: command
            // "run.bat" with ZipFile "C:\a.zip" and the other paths null gives cd "<exe dir>"&&set
            // ZipFile="C:\a.zip"&&set OptionFile=""&&set DesignFile=""&&set OutFile=""&&run.bat.
            var separator = "&&";

            // コマンドの生成
            void CreateSetCommand(string name, string value)
            {
                if (string.IsNullOrEmpty(name) == true)
                {
                    return;
                }

                // A null value becomes an empty string, so the variable is still set. Quotes
                // become \" and carets are doubled so cmd keeps them literal; for example, C:\a^b
                // becomes "C:\a^^b".
                string temp = (value ?? string.Empty).Replace("\"", "\\\"").Replace(@"^", @"^^");
                setCommands = setCommands + "set " + name + "=\"" + temp + "\"" + separator;
            }

            // コマンドの生成
            CreateSetCommand("ZipFile", this.ZipFile);
            // The set commands always come in the order ZipFile, OptionFile, DesignFile, OutFile.
            // Each value is taken at the moment the command property is read.
            CreateSetCommand("OptionFile", this.OptionFile);
            CreateSetCommand("DesignFile", this.DesignFile);
            CreateSetCommand("OutFile", this.OutFile);

            // 末尾の連結を除去
            if (setCommands.EndsWith(separator, true, System.Globalization.CultureInfo.CurrentCulture))
            {
                // 末尾の連結を除去
                setCommands = setCommands.Substring(0, setCommands.Length - separator.Length);
            }

            // 実行ファイルがあるフォルダへ移動
            var cwdCmd = $"cd \"{AssemblyMng.Entry.LocationDir.Replace(@"^", @"^^")}\"";

            // 実行ファイルがあるフォルダへ移動と、パラメータの設定と、元のコマンドを連結して返却
            return cwdCmd + separator + setCommands + separator + command;
        }

        /// <summary>
        /// Only the full name is passed, because the parser stores values under full names,
        /// including those given by alias.
        /// </summary>
        private string GetOptionValue((string fullname, string name, bool isOptionValue) option)
        {
            // ディクショナリーから値を取得
            return base.GetValue(option.fullname);
        }
    }
}
