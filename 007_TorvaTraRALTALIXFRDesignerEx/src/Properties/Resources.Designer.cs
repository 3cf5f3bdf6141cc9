using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace TorvaTra.RALTALIX.FRDesignerEx.Properties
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
                    resourceMan = new ResourceManager("TorvaTra.RALTALIX.FRDesignerEx.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string Msg_Err_NotFoundDataSource => ResourceManager.GetString("Msg_Err_NotFoundDataSource", resourceCulture);

        internal static string Msg_Err_NotFoundDataSourceRelation => ResourceManager.GetString("Msg_Err_NotFoundDataSourceRelation", resourceCulture);

        internal Resources()
        {
        }
    }
}
