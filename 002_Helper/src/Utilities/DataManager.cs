using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Helper.Utilities
{
	public static class DataManager 
	{
		public static void SaveBinaryData<T>(string path, T obj)
		{
			try
			{
				BinaryFormatter bf = new BinaryFormatter ();
				using (FileStream file = File.Create (path))
				{
					bf.Serialize (file, obj);
				}
			}
			catch(IOException)
			{
				throw;
			}
		}

		public static void LoadBinaryData<T>(string path, out T result)
		{
			result = default(T);
			if (!File.Exists (path)) { return; }
			try
			{
				BinaryFormatter bf = new BinaryFormatter ();
				using (FileStream file = File.Open (path, FileMode.Open))
				{
					result = (T)bf.Deserialize (file);
				}
			}
			catch(IOException)
			{
				throw;
			}
		}

		public static void LoadBinaryData<T>(byte[] buffer, out T result)
		{
			result = default(T);
			try
			{
				BinaryFormatter bf = new BinaryFormatter ();
				using (MemoryStream stream = new MemoryStream (buffer, false))
				{
					result = (T)bf.Deserialize (stream);
				}
			}
			catch(IOException)
			{
				throw;
			}
		}
	}
}
