namespace TorvaTra.RALTALIXReportLib.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaTra.RALTALIXReportLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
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
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」に適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_FileOnly {
            get {
                return ResourceManager.GetString("AccessRuleApplied_FileOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」およびそのサブフォルダーとファイルに適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_SubFolderAndFile {
            get {
                return ResourceManager.GetString("AccessRuleApplied_SubFolderAndFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」およびそのサブフォルダーに適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_SubFolderOnly {
            get {
                return ResourceManager.GetString("AccessRuleApplied_SubFolderOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」およびそのファイルに適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_ThisFolderAndFile {
            get {
                return ResourceManager.GetString("AccessRuleApplied_ThisFolderAndFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」およびそのサブフォルダーに適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_ThisFolderAndSubFolder {
            get {
                return ResourceManager.GetString("AccessRuleApplied_ThisFolderAndSubFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」、そのサブフォルダーおよびファイルに適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_ThisFolderAndSubFolderAndFile {
            get {
                return ResourceManager.GetString("AccessRuleApplied_ThisFolderAndSubFolderAndFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「規則「{0}」が対象オブジェクト「{1}」に対し「{2}」に適用されました。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AccessRuleApplied_ThisFolderOnly {
            get {
                return ResourceManager.GetString("AccessRuleApplied_ThisFolderOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「金曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Friday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「月曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Monday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「土曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Saturday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「日曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Sunday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「木曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Thursday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「火曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Tuesday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「水曜」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayDayOfWeek_Wednesday {
            get {
                return ResourceManager.GetString("DisplayDayOfWeek_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}年(不定期)」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayInterval_IndefinitePeriod {
            get {
                return ResourceManager.GetString("DisplayInterval_IndefinitePeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「無期限」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayInterval_Unlimited {
            get {
                return ResourceManager.GetString("DisplayInterval_Unlimited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「4月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_April {
            get {
                return ResourceManager.GetString("DisplayMonth_April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「8月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_August {
            get {
                return ResourceManager.GetString("DisplayMonth_August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「12月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_December {
            get {
                return ResourceManager.GetString("DisplayMonth_December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「2月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_February {
            get {
                return ResourceManager.GetString("DisplayMonth_February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「1月」は、に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_January {
            get {
                return ResourceManager.GetString("DisplayMonth_January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「7月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_July {
            get {
                return ResourceManager.GetString("DisplayMonth_July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「6月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_June {
            get {
                return ResourceManager.GetString("DisplayMonth_June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「3月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_March {
            get {
                return ResourceManager.GetString("DisplayMonth_March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「5月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_May {
            get {
                return ResourceManager.GetString("DisplayMonth_May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「11月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_November {
            get {
                return ResourceManager.GetString("DisplayMonth_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「10月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_October {
            get {
                return ResourceManager.GetString("DisplayMonth_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「9月」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DisplayMonth_September {
            get {
                return ResourceManager.GetString("DisplayMonth_September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルを作成する」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_AppendData {
            get {
                return ResourceManager.GetString("FileSystemRights_AppendData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アクセス許可を変更する」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ChangePermissions {
            get {
                return ResourceManager.GetString("FileSystemRights_ChangePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルの作成」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_CreateFiles {
            get {
                return ResourceManager.GetString("FileSystemRights_CreateFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「削除する」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_Delete {
            get {
                return ResourceManager.GetString("FileSystemRights_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「下位ファイルとディレクトリを削除する」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_DeleteSubdirectoriesAndFiles {
            get {
                return ResourceManager.GetString("FileSystemRights_DeleteSubdirectoriesAndFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルの実行」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ExecuteFile {
            get {
                return ResourceManager.GetString("FileSystemRights_ExecuteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フルコントロール」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_FullControl {
            get {
                return ResourceManager.GetString("FileSystemRights_FullControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「変更する」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_Modify {
            get {
                return ResourceManager.GetString("FileSystemRights_Modify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「読み取りと実行」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ReadAndExecute {
            get {
                return ResourceManager.GetString("FileSystemRights_ReadAndExecute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「読み取り属性」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ReadAttributes {
            get {
                return ResourceManager.GetString("FileSystemRights_ReadAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルの読み取り」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ReadData {
            get {
                return ResourceManager.GetString("FileSystemRights_ReadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「拡張属性の取得」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ReadExtendedAttributes {
            get {
                return ResourceManager.GetString("FileSystemRights_ReadExtendedAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アクセス許可の取得」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_ReadPermissions {
            get {
                return ResourceManager.GetString("FileSystemRights_ReadPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「所有権の取得」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_TakeOwnership {
            get {
                return ResourceManager.GetString("FileSystemRights_TakeOwnership", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「属性を書き込む」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_WriteAttributes {
            get {
                return ResourceManager.GetString("FileSystemRights_WriteAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「拡張属性の書き込み」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FileSystemRights_WriteExtendedAttributes {
            get {
                return ResourceManager.GetString("FileSystemRights_WriteExtendedAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Exportデータのパスが指定されていません。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Err_ExportPathIsNullOrEmpty {
            get {
                return ResourceManager.GetString("Msg_Err_ExportPathIsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Importデータのパスが指定されていません。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Err_ImportPathIsNullOrEmpty {
            get {
                return ResourceManager.GetString("Msg_Err_ImportPathIsNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Json変換データのファイルが存在しません。」に類似した型 |システム.String| のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Msg_Err_JsonDataFileNotFound {
            get {
                return ResourceManager.GetString("Msg_Err_JsonDataFileNotFound", resourceCulture);
            }
        }
    }
}
