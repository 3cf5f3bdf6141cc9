namespace TorvaTra.RALTALIX.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorvaTra.RALTALIX.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Application_ErrorMessage {
            get {
                return ResourceManager.GetString("Application_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_End {
            get {
                return ResourceManager.GetString("Msg_Cmd_End", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_Prefix_ID {
            get {
                return ResourceManager.GetString("Msg_Cmd_Prefix_ID", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_Prefix_Title {
            get {
                return ResourceManager.GetString("Msg_Cmd_Prefix_Title", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_Skip {
            get {
                return ResourceManager.GetString("Msg_Cmd_Skip", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_Start {
            get {
                return ResourceManager.GetString("Msg_Cmd_Start", resourceCulture);
            }
        }
        
        internal static string Msg_Cmd_Success {
            get {
                return ResourceManager.GetString("Msg_Cmd_Success", resourceCulture);
            }
        }
        
        internal static string Msg_Completed {
            get {
                return ResourceManager.GetString("Msg_Completed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_CollectConfigIsInvalid {
            get {
                return ResourceManager.GetString("Msg_Err_CollectConfigIsInvalid", resourceCulture);
            }
        }
        
        internal static string Msg_Err_CreateInstanceError {
            get {
                return ResourceManager.GetString("Msg_Err_CreateInstanceError", resourceCulture);
            }
        }
        
        internal static string Msg_Err_CreateZipFailed {
            get {
                return ResourceManager.GetString("Msg_Err_CreateZipFailed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_ExcecuteTimeout {
            get {
                return ResourceManager.GetString("Msg_Err_ExcecuteTimeout", resourceCulture);
            }
        }
        
        internal static string Msg_Err_FileNotFound {
            get {
                return ResourceManager.GetString("Msg_Err_FileNotFound", resourceCulture);
            }
        }
        
        internal static string Msg_Err_GenerateClass {
            get {
                return ResourceManager.GetString("Msg_Err_GenerateClass", resourceCulture);
            }
        }
        
        internal static string Msg_Err_GetDataFailed {
            get {
                return ResourceManager.GetString("Msg_Err_GetDataFailed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_IIS_ConfigFileNotFount {
            get {
                return ResourceManager.GetString("Msg_Err_IIS_ConfigFileNotFount", resourceCulture);
            }
        }
        
        internal static string Msg_Err_IIS_InstallDirNotFound {
            get {
                return ResourceManager.GetString("Msg_Err_IIS_InstallDirNotFound", resourceCulture);
            }
        }
        
        internal static string Msg_Err_IIS_ReadConfigFileFailed {
            get {
                return ResourceManager.GetString("Msg_Err_IIS_ReadConfigFileFailed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidConfigFile {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidConfigFile", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidLogPath {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidLogPath", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidOutPath {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidOutPath", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidParameter {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidParameter", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidRsaKeyXml {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidRsaKeyXml", resourceCulture);
            }
        }
        
        internal static string Msg_Err_InvalidTimeout {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidTimeout", resourceCulture);
            }
        }
        
        internal static string Msg_Err_NullParameter {
            get {
                return ResourceManager.GetString("Msg_Err_NullParameter", resourceCulture);
            }
        }
        
        internal static string Msg_Err_PowerShellCommandFailed {
            get {
                return ResourceManager.GetString("Msg_Err_PowerShellCommandFailed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_ProccessError {
            get {
                return ResourceManager.GetString("Msg_Err_ProccessError", resourceCulture);
            }
        }
        
        internal static string Msg_Err_ProcessTimeout {
            get {
                return ResourceManager.GetString("Msg_Err_ProcessTimeout", resourceCulture);
            }
        }
        
        internal static string Msg_Err_SaveArchiveFailed {
            get {
                return ResourceManager.GetString("Msg_Err_SaveArchiveFailed", resourceCulture);
            }
        }
        
        internal static string Msg_Err_SaveEntryInZip {
            get {
                return ResourceManager.GetString("Msg_Err_SaveEntryInZip", resourceCulture);
            }
        }
        
        internal static string Msg_Err_SpecifiedCmdIsNullOrEmpty {
            get {
                return ResourceManager.GetString("Msg_Err_SpecifiedCmdIsNullOrEmpty", resourceCulture);
            }
        }
        
        internal static string Msg_Err_Unexpected {
            get {
                return ResourceManager.GetString("Msg_Err_Unexpected", resourceCulture);
            }
        }
        
        internal static string Msg_Err_XmlCompose {
            get {
                return ResourceManager.GetString("Msg_Err_XmlCompose", resourceCulture);
            }
        }
        
        internal static string Msg_Error_Form {
            get {
                return ResourceManager.GetString("Msg_Error_Form", resourceCulture);
            }
        }
        
        internal static string Msg_Info_NotInstalled {
            get {
                return ResourceManager.GetString("Msg_Info_NotInstalled", resourceCulture);
            }
        }
        
        internal static string Msg_Info_NotInstalledActiveDirectoryFeature {
            get {
                return ResourceManager.GetString("Msg_Info_NotInstalledActiveDirectoryFeature", resourceCulture);
            }
        }
        
        internal static string Msg_Info_NotInstalledActiveDirectoryModule {
            get {
                return ResourceManager.GetString("Msg_Info_NotInstalledActiveDirectoryModule", resourceCulture);
            }
        }
        
        internal static string Msg_Info_NotInstalledGroupPolicyModule {
            get {
                return ResourceManager.GetString("Msg_Info_NotInstalledGroupPolicyModule", resourceCulture);
            }
        }
        
        internal static string Msg_Info_SkipExecuteCmd {
            get {
                return ResourceManager.GetString("Msg_Info_SkipExecuteCmd", resourceCulture);
            }
        }
        
        internal static string Msg_SaveFile {
            get {
                return ResourceManager.GetString("Msg_SaveFile", resourceCulture);
            }
        }
        
        internal static string Msg_SC_Timeout {
            get {
                return ResourceManager.GetString("Msg_SC_Timeout", resourceCulture);
            }
        }
        
        internal static string Msg_SecEdit_Timeout {
            get {
                return ResourceManager.GetString("Msg_SecEdit_Timeout", resourceCulture);
            }
        }
        
        internal static string Msg_Start {
            get {
                return ResourceManager.GetString("Msg_Start", resourceCulture);
            }
        }
    }
}
