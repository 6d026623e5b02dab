/*
 * Builds one instance of every concrete subclass of T in the loaded assemblies whose simple names
 * are listed. The single-name overload wraps its argument in an array.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;

namespace Helper.Utilities
{
	public static class AppUtility
	{
		public static T[] GetSubClassInstancesOf<T>(string assembly)
		{
			return GetSubClassInstancesOf<T> (new string[] { assembly });
		}

		public static T[] GetSubClassInstancesOf<T>(string[] domain)
		{
			List<T> list = new List<T> ();
			
			// Get all assemblies in the stack from Unity.
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies ();
			for (int i = 0; i < assemblies.Length; i++) 
			{
				// If this is not the assembly from the selected domain then we avoid it.
				if (!domain.Contains (assemblies [i].GetName ().Name)) { continue; }
				// Getting all types in this assembly.
				Type[] types = assemblies [i].GetTypes ();
				// For each type, if it matches the required sub class then we create a new instance and add it to the
				// list.
				for (int j = 0; j < types.Length; j++) 
				{
					// IsSubclassOf excludes T itself and never matches when T is an interface.
					// Each matching type needs a public parameterless constructor, or
					// CreateInstance throws.
					if (types [j].IsSubclassOf (typeof(T)) && !types [j].IsAbstract) 
					{
						list.Add ((T)Activator.CreateInstance (types [j]));
					}
				}
			}
			return list.ToArray ();
		}
	}
}
