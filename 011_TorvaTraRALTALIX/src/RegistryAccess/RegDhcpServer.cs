/*
 * Reads the DHCP server's Parameters key under HKEY_LOCAL_MACHINE through RegistryData and
 * converts it to a RegDataDictionary. GetDhcpServerParameters returns that whole dictionary.
 * GetDhcpServerBootFileTable takes only its BootFileTable value and returns it as a list of
 * one-entry dictionaries keyed "Value".
 */
namespace TorvaTra.RALTALIX.RegistryAccess
{
	using System.Collections;
	using System.Collections.Generic;
	using CustomExtensions;

	public static class RegDhcpServer
	{
		private const string PathHKLMSystemServicesDhcpServer = @"SYSTEM\CurrentControlSet\Services\DHCPServer";

		private const string PathHKLMDhcpServerParameters = PathHKLMSystemServicesDhcpServer + @"\Parameters";

		public static List<RegDataDictionary> GetDhcpServerBootFileTable()
		{
			var retDatas = new List<RegDataDictionary>();

			void AddData(object data)
			{
				var reg = new RegDataDictionary();
				reg.Add("Value", data);
				retDatas.Add(reg);
			}

			RegDataDictionary regData = RegistryData.GetLocalMachineData(PathHKLMDhcpServerParameters).ToRegData();
			var datas = regData.GetObjectValue("BootFileTable");
			if (datas == null) return retDatas;

			// An array or other enumerable gives one row per element, and any other value becomes
			// a single row.
			if (datas.IsArrayOrIEnumerable())
			{
				foreach (var data in (IEnumerable)datas)
				{
					AddData(data);
				}
			}
			else
			{
				AddData(datas);
			}

			return retDatas;
		}

		public static RegDataDictionary GetDhcpServerParameters()
		{
			return RegistryData.GetLocalMachineData(PathHKLMDhcpServerParameters).ToRegData();
		}
	}
}
