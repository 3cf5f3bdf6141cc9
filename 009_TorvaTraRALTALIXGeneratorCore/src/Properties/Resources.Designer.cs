namespace TorvaTra.RALTALIX.Generator.Core.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaTra.RALTALIX.Generator.Core.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての リソース参照に対する
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   オプションのラベル名です {0} の形式で引数が提供されます
        /// </summary>
        internal static string DefaultOptionFileLabelName {
            get {
                return ResourceManager.GetString("DefaultOptionFileLabelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票出力種類のラベル名です {0} の形式で引数が提供されます
        /// </summary>
        internal static string DefaultReportTypeLabelName {
            get {
                return ResourceManager.GetString("DefaultReportTypeLabelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FR帳票の作成日時に渡すパラメータです
        /// </summary>
        internal static string FRParameterCreateDateFormat {
            get {
                return ResourceManager.GetString("FRParameterCreateDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時フォルダの生成中にロックダウンされました。しばらく経ってから再度実行してください
        /// </summary>
        internal static string MsgErrCreateTempFolderDenied {
            get {
                return ResourceManager.GetString("MsgErrCreateTempFolderDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時フォルダを生成できるパスの上限数を超えました
        /// </summary>
        internal static string MsgErrMaxTempFolder {
            get {
                return ResourceManager.GetString("MsgErrMaxTempFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルの有効期限を取得できませんでした。使用期限を確認してください。
        /// </summary>
        internal static string MsgErrorAuthenticationExpired {
            get {
                return ResourceManager.GetString("MsgErrorAuthenticationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルの展開・コピーに失敗しました
        /// </summary>
        internal static string MsgErrorAuthFileInstallFailed {
            get {
                return ResourceManager.GetString("MsgErrorAuthFileInstallFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   基準となるZIPファイルが指定されていません
        /// </summary>
        internal static string MsgErrorBaseFileIsNullOrEmpty {
            get {
                return ResourceManager.GetString("MsgErrorBaseFileIsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   基準となるZIPファイルが存在しません
        /// </summary>
        internal static string MsgErrorBaseFileNotFound {
            get {
                return ResourceManager.GetString("MsgErrorBaseFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   前回レポートとの比較処理に失敗しました。
        /// </summary>
        internal static string MsgErrorCompareFailed {
            get {
                return ResourceManager.GetString("MsgErrorCompareFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時フォルダの生成に失敗しました
        /// </summary>
        internal static string MsgErrorCreateTemp {
            get {
                return ResourceManager.GetString("MsgErrorCreateTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   レポートの生成に失敗しました
        /// </summary>
        internal static string MsgErrorDesignerFailed {
            get {
                return ResourceManager.GetString("MsgErrorDesignerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票定義ファイル名が指定されていません
        /// </summary>
        internal static string MsgErrorDesignFileNameIsNullOrEmpty {
            get {
                return ResourceManager.GetString("MsgErrorDesignFileNameIsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サポートしていない定義ファイルからのレポートの生成です
        /// </summary>
        internal static string MsgErrorDesignNotSupported {
            get {
                return ResourceManager.GetString("MsgErrorDesignNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー設定のファイルが見つかりませんでした
        /// </summary>
        internal static string MsgErrorEmptyConfigPath {
            get {
                return ResourceManager.GetString("MsgErrorEmptyConfigPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   定義ファイルが見つかりませんでした
        /// </summary>
        internal static string MsgErrorEmptyDesignFile {
            get {
                return ResourceManager.GetString("MsgErrorEmptyDesignFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ソースファイルが見つかりませんでした
        /// </summary>
        internal static string MsgErrorEmptySourceFile {
            get {
                return ResourceManager.GetString("MsgErrorEmptySourceFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   既定のパラメータでないものが含まれていました
        /// </summary>
        internal static string MsgErrorExistsInvalidParameter {
            get {
                return ResourceManager.GetString("MsgErrorExistsInvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   外部プログラムが異常終了しました
        /// </summary>
        internal static string MsgErrorExternalProgram {
            get {
                return ResourceManager.GetString("MsgErrorExternalProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   外部プログラムが指定秒数以上時間がかかったため強制終了されました
        /// </summary>
        internal static string MsgErrorExternalProgramTimeout {
            get {
                return ResourceManager.GetString("MsgErrorExternalProgramTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの解凍に失敗しました
        /// </summary>
        internal static string MsgErrorFailedDecompress {
            get {
                return ResourceManager.GetString("MsgErrorFailedDecompress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   暗号化ファイルの復号化に失敗しました
        /// </summary>
        internal static string MsgErrorFailedDecrypt {
            get {
                return ResourceManager.GetString("MsgErrorFailedDecrypt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー設定のファイルの読込に失敗しました
        /// </summary>
        internal static string MsgErrorFailedReadConfig {
            get {
                return ResourceManager.GetString("MsgErrorFailedReadConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   レポートの生成に失敗しました
        /// </summary>
        internal static string MsgErrorGenerateReportFailed {
            get {
                return ResourceManager.GetString("MsgErrorGenerateReportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   定義ファイルの内容が不正でした
        /// </summary>
        internal static string MsgErrorInvalidDesignFile {
            get {
                return ResourceManager.GetString("MsgErrorInvalidDesignFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証システムの使用期限が切れています
        /// </summary>
        internal static string MsgErrorInvalidExpiration {
            get {
                return ResourceManager.GetString("MsgErrorInvalidExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプションファイルの内容が不正でした
        /// </summary>
        internal static string MsgErrorInvalidOptionFile {
            get {
                return ResourceManager.GetString("MsgErrorInvalidOptionFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力先が不正です
        /// </summary>
        internal static string MsgErrorInvalidOutputFile {
            get {
                return ResourceManager.GetString("MsgErrorInvalidOutputFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Excelの改ページ挿入位置に不正な値が指定されています
        /// </summary>
        internal static string MsgErrorInvalidPagebreaks {
            get {
                return ResourceManager.GetString("MsgErrorInvalidPagebreaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   パラメータが不正です。
        /// </summary>
        internal static string MsgErrorInvalidParameter {
            get {
                return ResourceManager.GetString("MsgErrorInvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力形式の指定が不正です
        /// </summary>
        internal static string MsgErrorInvalidReportType {
            get {
                return ResourceManager.GetString("MsgErrorInvalidReportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   RSAを作成するのに不正なパスワードが入力されました
        /// </summary>
        internal static string MsgErrorInvalidRSAKey {
            get {
                return ResourceManager.GetString("MsgErrorInvalidRSAKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ソースファイルの形式が不正です
        /// </summary>
        internal static string MsgErrorInvalidSourceFile {
            get {
                return ResourceManager.GetString("MsgErrorInvalidSourceFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ソースファイルの内容が不正でした
        /// </summary>
        internal static string MsgErrorInvalidSourceFileContent {
            get {
                return ResourceManager.GetString("MsgErrorInvalidSourceFileContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票出力対象のZIPファイルが存在しません
        /// </summary>
        internal static string MsgErrorInvalidWysiwyg {
            get {
                return ResourceManager.GetString("MsgErrorInvalidWysiwyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   鍵ファイルが見つかりませんでした
        /// </summary>
        internal static string MsgErrorKeyFileNotFound {
            get {
                return ResourceManager.GetString("MsgErrorKeyFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   復号化用鍵の取得に失敗しました
        /// </summary>
        internal static string MsgErrorReadDecryptoKey {
            get {
                return ResourceManager.GetString("MsgErrorReadDecryptoKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Excelの読込に失敗しました
        /// </summary>
        internal static string MsgErrorReadExcelFileFailed {
            get {
                return ResourceManager.GetString("MsgErrorReadExcelFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Excelのシートの読込に失敗しました
        /// </summary>
        internal static string MsgErrorReadExcelSheetFailed {
            get {
                return ResourceManager.GetString("MsgErrorReadExcelSheetFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   鍵ファイルの読み込みに失敗しました
        /// </summary>
        internal static string MsgErrorReadKeyFileFailed {
            get {
                return ResourceManager.GetString("MsgErrorReadKeyFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票の出力結果物に内容がありませんでした
        /// </summary>
        internal static string MsgErrorResultJsonIsNullOrEmpty {
            get {
                return ResourceManager.GetString("MsgErrorResultJsonIsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票の出力結果物が見つかりませんでした
        /// </summary>
        internal static string MsgErrorResultJsonNotFound {
            get {
                return ResourceManager.GetString("MsgErrorResultJsonNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   予期しないエラーが発生しました
        /// </summary>
        internal static string MsgErrorUnexpected {
            get {
                return ResourceManager.GetString("MsgErrorUnexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理は中断されました
        /// </summary>
        internal static string MsgInfoCanceled {
            get {
                return ResourceManager.GetString("MsgInfoCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Excel作成処理が終了しました
        /// </summary>
        internal static string MsgInfoCompared {
            get {
                return ResourceManager.GetString("MsgInfoCompared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時フォルダの生成中
        /// </summary>
        internal static string MsgInfoCreatedTemp {
            get {
                return ResourceManager.GetString("MsgInfoCreatedTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   比較対象のファイルを解凍しました
        /// </summary>
        internal static string MsgInfoDecompressedBaseFile {
            get {
                return ResourceManager.GetString("MsgInfoDecompressedBaseFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時的にファイルを解凍しました
        /// </summary>
        internal static string MsgInfoDecompressedFile {
            get {
                return ResourceManager.GetString("MsgInfoDecompressedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一時フォルダの削除
        /// </summary>
        internal static string MsgInfoDeletedTemp {
            get {
                return ResourceManager.GetString("MsgInfoDeletedTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   外部プログラムが正常終了しました
        /// </summary>
        internal static string MsgInfoExecutedCommand {
            get {
                return ResourceManager.GetString("MsgInfoExecutedCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証システムの使用期限まで残り {0} 日です
        /// </summary>
        internal static string MsgInfoExpiration {
            get {
                return ResourceManager.GetString("MsgInfoExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票の生成を開始しました
        /// </summary>
        internal static string MsgInfoGeneratedReport {
            get {
                return ResourceManager.GetString("MsgInfoGeneratedReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプションファイルの読み込みに成功しました
        /// </summary>
        internal static string MsgInfoReadOptionFile {
            get {
                return ResourceManager.GetString("MsgInfoReadOptionFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プログラムの実行を開始しました
        /// </summary>
        internal static string MsgInfoStart {
            get {
                return ResourceManager.GetString("MsgInfoStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プログラムの実行が正常終了しました
        /// </summary>
        internal static string MsgInfoSuccessEnd {
            get {
                return ResourceManager.GetString("MsgInfoSuccessEnd", resourceCulture);
            }
        }
    }
}
