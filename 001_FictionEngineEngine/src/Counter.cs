using System;

using UnityEngine;
using UnityEngine.UI;


using Helper.Serialization;
using Helper.Utilities;

namespace FictionEngine.Engine
{
	/// <summary>
	/// A counter condition: a comparison symbol and a reference value.
	/// </summary>
	[Serializable]
	public class Counter
	{
		private int _hash;
		public int hash
		{
			get
			{
				return _hash;
			}
		}
		
		public char symbol
		{
			get;
			set;
		}
		public int value
		{
			get;
			set;
		}
		
		public Counter()
		{
			symbol = '=';
			value = 0;
		}
		
		/// <summary>
		/// Compare la valeur donnée avec celle du counter. Return true si le symbole match pour la méthode insertée aux paramètres.
		/// </summary>
		/// <returns><c>true</c>, if to was compared, <c>false</c> otherwise.</returns>
		/// <param name="value">Value.</param>
		public bool CompareTo(int value)
		{
			switch ( symbol )
			{
				case '=': return value == this.value;
				case '>': return value > this.value;
				case '<': return value < this.value;
				case '≥': return value >= this.value;
				case '≤': return value <= this.value;
				default: return false;
			}
		}
	}
}
