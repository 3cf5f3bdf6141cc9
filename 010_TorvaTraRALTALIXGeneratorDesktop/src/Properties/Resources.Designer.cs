namespace TorvaTra.RALTALIX.Generator.Desktop.Properties {
    using System.Reflection;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが
    // ResGen または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaTra.RALTALIX.Generator.Desktop.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての Resource Lookup
        ///   のスレッドの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   とりけし のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnCancel {
            get {
                return ResourceManager.GetString("BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とりけし のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnCancelLicenseAgreement {
            get {
                return ResourceManager.GetString("BtnCancelLicenseAgreement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   とじる のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnClose {
            get {
                return ResourceManager.GetString("BtnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クリエーター用ファイル生成 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnGenerate {
            get {
                return ResourceManager.GetString("BtnGenerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Web実行環境用ファイル生成 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnGenerateDesigner {
            get {
                return ResourceManager.GetString("BtnGenerateDesigner", resourceCulture);
            }
        }
        
        public static string BtnHelp {
            get {
                return ResourceManager.GetString("BtnHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   次へ のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnNext {
            get {
                return ResourceManager.GetString("BtnNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   決定 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnOK {
            get {
                return ResourceManager.GetString("BtnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ･･･ のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnSelectFolder {
            get {
                return ResourceManager.GetString("BtnSelectFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイル登録 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string BtnUpdateAuthFile {
            get {
                return ResourceManager.GetString("BtnUpdateAuthFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   RALTALIX for .NET Report フォーム生成アプリケーション のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string DefaultWindowTitle {
            get {
                return ResourceManager.GetString("DefaultWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルを登録しました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string DescriptionInstallAuthFileFinished {
            get {
                return ResourceManager.GetString("DescriptionInstallAuthFileFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルを登録している･･･ のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string DescriptionInstallAuthFileProgress {
            get {
                return ResourceManager.GetString("DescriptionInstallAuthFileProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   利用者 {0} のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string FormatUserNameText {
            get {
                return ResourceManager.GetString("FormatUserNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   基底クラス出力フォルダ： のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblBaseFilePath {
            get {
                return ResourceManager.GetString("LblBaseFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Web実行環境用ファイル// のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblDesign {
            get {
                return ResourceManager.GetString("LblDesign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   有効期限 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblExpiration {
            get {
                return ResourceManager.GetString("LblExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプションファイル： のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblOptionFilePath {
            get {
                return ResourceManager.GetString("LblOptionFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力ディレクトリ： のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblOutputPath {
            get {
                return ResourceManager.GetString("LblOutputPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票区分： のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblReportType {
            get {
                return ResourceManager.GetString("LblReportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票定義ファイル： のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string LblSourceFilePath {
            get {
                return ResourceManager.GetString("LblSourceFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   生成中の処理を中断します。
        ///よろしいですか？ のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgCloseDialog {
            get {
                return ResourceManager.GetString("MsgCloseDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルの有効期限、または使用件数が超過しているため、ファイルを生成できません。
        ///
        ///上書き用認証ファイルを登録後、再度生成を行ってください。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgErrorExpiredUsed {
            get {
                return ResourceManager.GetString("MsgErrorExpiredUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの手動生成をお願いします。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgErrorFailedAutoInput {
            get {
                return ResourceManager.GetString("MsgErrorFailedAutoInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプファイルが存在しません。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgErrorHelpFileIsNotExists {
            get {
                return ResourceManager.GetString("MsgErrorHelpFileIsNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルが壊れているため、使用できません。
        ///
        ///お買い上げの販売店様に相談してください。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgErrorKeyFileCorrupted {
            get {
                return ResourceManager.GetString("MsgErrorKeyFileCorrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理がタイムアウトになったため、この処理を中断します。
        /// </summary>
        public static string MsgErrorTimeout {
            get {
                return ResourceManager.GetString("MsgErrorTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Generator Desktopで想定外のエラーが発生しました。
        /// </summary>
        public static string MsgErrorUnexpected {
            get {
                return ResourceManager.GetString("MsgErrorUnexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル処理が実行されたため、一定時間後に処理中のタスクを中断します。
        /// </summary>
        public static string MsgInfoBeginCancelForTimeout {
            get {
                return ResourceManager.GetString("MsgInfoBeginCancelForTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル処理を実行中です。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgInfoBeingCanceled {
            get {
                return ResourceManager.GetString("MsgInfoBeingCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アップデートの際は認証ファイルが上書きされます。
        ///続行する場合は、はいを選択してください。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgInfoStartInstallAuthenticationFile {
            get {
                return ResourceManager.GetString("MsgInfoStartInstallAuthenticationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理は用不来されました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgProgressCanceled {
            get {
                return ResourceManager.GetString("MsgProgressCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理に失敗しました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string MsgProgressError {
            get {
                return ResourceManager.GetString("MsgProgressError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルを開いてください のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string TitleAuthenticationFileDialog {
            get {
                return ResourceManager.GetString("TitleAuthenticationFileDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///    エラー のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string TitleBarErrorMessage {
            get {
                return ResourceManager.GetString("TitleBarErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   確認 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string TitleCloseDialog {
            get {
                return ResourceManager.GetString("TitleCloseDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイルの登録 のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string TitleInstallAuthenticationFile {
            get {
                return ResourceManager.GetString("TitleInstallAuthenticationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証ファイル登録のお知らせ のようなローカライズされた文字列を検索します。
        /// </summary>
        public static string TitleStartInstallAuthenticationFile {
            get {
                return ResourceManager.GetString("TitleStartInstallAuthenticationFile", resourceCulture);
            }
        }
    }
}
