/*
 * Deserializes a JSON file into T with DataContractJsonSerializer, after copying the whole file
 * into memory in 2048-byte chunks.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	public static class ContentUtil
	{
		private const int BufferSize = 2048;

		public static T ReadJsonContent<T>(string path)
		{
			// An empty or null path yields default(T), which is null for reference types; a
			// missing file throws from the FileStream instead.
			if (string.IsNullOrEmpty(path))
			{
				return default(T);
			}
			using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				fileStream.Position = 0L;
				using (BinaryReader binaryReader = new BinaryReader(fileStream, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						byte[] array = new byte[2048];
						int num;
						while ((num = binaryReader.Read(array, 0, array.Length)) != 0)
						{
							memoryStream.Write(array, 0, num);
						}
						memoryStream.Position = 0L;
						return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(memoryStream);
					}
				}
			}
		}
	}
}
