using System;
using System.Reflection;

using UnityEngine;

using Helper.Utilities;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;

namespace FictionEngine.ResourceWriter
{
	/// <summary>
	/// Builds story objects as a story file holds them: their fields are private, so they are set
	/// by reflection.
	/// </summary>
	public static class StoryBuilder
	{
		public static int Hash(string name)
		{
			return Animator.StringToHash(name);
		}

		/// <summary>
		/// Sets a field, private ones of base classes too.
		/// </summary>
		public static T Set<T>(this T target, string field, object value)
		{
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

				if (info != null)
				{
					info.SetValue(target, value);
					return target;
				}
			}

			throw new MissingFieldException(target.GetType().Name, field);
		}

		public static T Children<T>(this T obj, params int[] children) where T : FictionObject
		{
			return obj.Set("m_children", children);
		}

		/// <summary>
		/// Tag conditions by name; "!name" is an inverse tag (the player must not have it).
		/// </summary>
		public static T Tags<T>(this T obj, params string[] names) where T : FictionObject
		{
			Tag[] tags = new Tag[names.Length];

			for (int i = 0; i < names.Length; i++)
			{
				tags[i] = new Tag { hash = Hash(names[i].TrimStart('!')), inverse = names[i].StartsWith("!") };
			}

			return obj.Set("m_hashedTags", tags);
		}

		/// <summary>
		/// A counter condition, for example ("gold", '≥', 3).
		/// </summary>
		public static T Counter<T>(this T obj, string name, char symbol, int value) where T : FictionObject
		{
			Counter counter = new Counter { symbol = symbol, value = value }.Set("_hash", Hash(name));

			return obj.Set("m_counters", new Counter[] { counter });
		}

		public static T Effects<T>(this T obj, params Effect[] effects) where T : FictionObject
		{
			return obj.Set("m_effects", effects);
		}

		public static T Input<T>(this T obj) where T : FictionObject
		{
			return obj.Set("m_isPlayerInput", true);
		}

		/// <summary>
		/// The text of a punchline; dynamic text goes through FictionRegex.
		/// </summary>
		public static T Text<T>(this T obj, string text, bool dynamic = false) where T : Punchline
		{
			return obj.Set("m_text", text).Set("m_hasDynamicText", dynamic);
		}

		/// <summary>
		/// Writes a story file: the objects in index order, in the engine's ObjectsContainer.
		/// </summary>
		public static void Write(string path, params FictionObject[] objects)
		{
			DataManager.SaveBinaryData(path, new ObjectsContainer { objects = objects });
		}
	}
}
