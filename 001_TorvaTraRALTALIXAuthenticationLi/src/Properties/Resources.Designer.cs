using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace TorvaTra.RALTALIX.AuthenticationLib.Properties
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
					resourceMan = new ResourceManager("TorvaTra.RALTALIX.AuthenticationLib.Properties.Resources", typeof(Resources).Assembly);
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

		internal static string Msg_Err_AuthenticationFileInvalid => ResourceManager.GetString("Msg_Err_AuthenticationFileInvalid", resourceCulture);

		internal static string Msg_Err_AuthenticationFileIsNotFound => ResourceManager.GetString("Msg_Err_AuthenticationFileIsNotFound", resourceCulture);

		internal static string Msg_Err_AvailableDesingsNotFound => ResourceManager.GetString("Msg_Err_AvailableDesingsNotFound", resourceCulture);

		internal static string Msg_Err_CryptoKeyIsNull => ResourceManager.GetString("Msg_Err_CryptoKeyIsNull", resourceCulture);

		internal static string Msg_Err_InvalidExpiration => ResourceManager.GetString("Msg_Err_InvalidExpiration", resourceCulture);

		internal static string Msg_Err_KeyFileNotFound => ResourceManager.GetString("Msg_Err_KeyFileNotFound", resourceCulture);

		internal Resources()
		{
		}
	}
}
