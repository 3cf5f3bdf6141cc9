using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace TorvaTra.RALTALIX.FRDesignCore.Properties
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
                    resourceMan = new ResourceManager("TorvaTra.RALTALIX.FRDesignCore.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string Msg_Err_DirIsInvalid => ResourceManager.GetString("Msg_Err_DirIsInvalid", resourceCulture);

        internal static string Msg_Err_DirNotFound => ResourceManager.GetString("Msg_Err_DirNotFound", resourceCulture);

        internal static string Msg_Err_InvalidParameter => ResourceManager.GetString("Msg_Err_InvalidParameter", resourceCulture);

        internal static string Msg_Err_OutputPathIsNullOrEmpty => ResourceManager.GetString("Msg_Err_OutputPathIsNullOrEmpty", resourceCulture);

        internal static string Msg_Err_ReadDataSourceFailed => ResourceManager.GetString("Msg_Err_ReadDataSourceFailed", resourceCulture);

        internal static string Msg_Err_ReadDesignFileNotExists => ResourceManager.GetString("Msg_Err_ReadDesignFileNotExists", resourceCulture);

        internal static string Msg_Err_TypeForDeserializeIsNull => ResourceManager.GetString("Msg_Err_TypeForDeserializeIsNull", resourceCulture);

        internal static string Msg_Err_UnexpectedErrorOccurred => ResourceManager.GetString("Msg_Err_UnexpectedErrorOccurred", resourceCulture);

        internal Resources()
        {
        }
    }
}
