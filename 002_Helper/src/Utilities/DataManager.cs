/*
 * Writes and reads objects with BinaryFormatter, either through a file path or from a byte buffer.
 * Loads leave the type's default when nothing is read, and the file load passes every type name
 * through SaveBinder, which throws SerializationException for any type outside its list.
 * IOExceptions are caught only to be rethrown unchanged.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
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
				// File.Create truncates an existing file, so a save replaces the previous one
				// entirely.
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
			// A missing file is not an error: result stays default, for example null for a class.
			if (!File.Exists (path)) { return; }
			try
			{
				// A file on disk may have been altered, so it builds only the types a save holds.
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Binder = new SaveBinder ();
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

		/// <summary>
		/// Binds the types of the game's own assemblies and mscorlib's plain values and generic
		/// collections; any other type stops the load.
		/// </summary>
		private class SaveBinder : SerializationBinder
		{
			private static readonly string[] s_assemblies = { "Helper", "FictionEngine.Engine", "Assembly-CSharp", "mscorlib" };

			public override Type BindToType(string assemblyName, string typeName)
			{
				// AssemblyName strips the version and key parts, so only the simple name such as
				// mscorlib is compared; an unlisted assembly binds to null and throws below.
				Type type = Array.IndexOf (s_assemblies, new AssemblyName (assemblyName).Name) < 0 ? null : Type.GetType (typeName + ", " + assemblyName);
				if (type == null || !IsAllowed (type))
				{
					throw new SerializationException ("A save file may not hold the type " + typeName + ".");
				}
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
				{
					return IsAllowed (type.GetElementType ());
				}
				if (type.IsGenericType)
				{
					foreach (Type argument in type.GetGenericArguments ())
					{
						if (!IsAllowed (argument)) { return false; }
					}
					type = type.GetGenericTypeDefinition ();
				}
				// mscorlib types pass only when primitive, string, object or in
				// System.Collections.Generic: List<int> passes, but List<DateTime> fails because
				// DateTime is none of these.
				if (type.Assembly == typeof(object).Assembly)
				{
					return type.IsPrimitive || type == typeof(string) || type == typeof(object) || type.Namespace == "System.Collections.Generic";
				}
				return Array.IndexOf (s_assemblies, type.Assembly.GetName ().Name) >= 0;
			}
		}
	}
}
