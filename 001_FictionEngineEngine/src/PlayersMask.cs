/*
 * Stores which players an object applies to as the 32 bits of an int, with bit i standing for
 * player i. A BitArray copy is rebuilt whenever value changes, and -1, which sets all bits, is the
 * default.
 */
using System;
using System.Collections;

using UnityEngine;

namespace FictionEngine.Engine
{
	[Serializable]
	public sealed class PlayersMask : ICloneable
    {
		private int m_value;



        public int value
        {
            get
            {
                return m_value;
            }

            set
            {
                if (m_value != value)
                {
                    m_value = value;
                    m_array = new BitArray(new int[] { m_value });
                }
            }
        }


        private BitArray m_array;



        #region Constructor
        public PlayersMask()
        {
            m_value = -1;
            m_array = new BitArray(new int[] { value });
        }


        /// <summary>
        /// m_value is still 0 here, so the setter skips the rebuild when other.value is 0; the next
        /// line builds the array in every case.
        /// </summary>
        public PlayersMask(PlayersMask other)
        {
            value = other.value;
            m_array = new BitArray(new int[] { m_value });
        }
        #endregion


        #region Cloning
        public object Clone()
        {
            return new PlayersMask(this);
        }
        #endregion



        public bool AffectPlayer(int player)
        {
            // Player -1 always matches, and players 32 and above never do.
            return player == -1 || (player < 32 && m_array[player] == true);
        }



        /// <summary>
        /// Example: value 5 sets bits 0 and 2 and prints Player 1, Player 3. All 32 bits set give
        /// All, and none set give None.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            bool all = true;

            for ( int i = 0; i < m_array.Length; i++ )
            {
                if ( m_array[i] )
                {
                    if ( s != string.Empty )
                        s += ", ";

                    s += "Player " + (i + 1);
                }
                else
                    all = false;
            }

            if ( all )
                s = "All";

            if ( s == string.Empty )
                s = "None";
            
            return s;
        }
    }
}
