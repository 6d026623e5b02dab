/*
 * Concrete FictionObject that adds nothing to its base.
 */
using System;

using UnityEngine;

namespace FictionEngine.Engine
{
	[Serializable]
	public class Node : FictionObject
    {
		#region Constructor
		public Node()
		{
		}
		#endregion
	}
}
