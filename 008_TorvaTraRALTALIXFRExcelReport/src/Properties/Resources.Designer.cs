using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace TorvaTra.RALTALIX.FRExcelReport.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TorvaTra.RALTALIX.FRExcelReport.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Msg_Err_ReadTargetExcelFileFailed => ResourceManager.GetString("Msg_Err_ReadTargetExcelFileFailed", resourceCulture);

        internal static string Msg_Err_ReadTargetWordFileFailed => ResourceManager.GetString("Msg_Err_ReadTargetWordFileFailed", resourceCulture);

        internal static string Msg_Err_SaveOfficeReportFailed => ResourceManager.GetString("Msg_Err_SaveOfficeReportFailed", resourceCulture);

        internal static string Msg_Err_TargetExcelSheetNotFound => ResourceManager.GetString("Msg_Err_TargetExcelSheetNotFound", resourceCulture);

        internal static string Msg_Err_UnexpectedErrorOccurred => ResourceManager.GetString("Msg_Err_UnexpectedErrorOccurred", resourceCulture);

        internal Resources()
        {
        }
    }
}
