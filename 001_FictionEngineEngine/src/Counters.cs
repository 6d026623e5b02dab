using System.Collections.Generic;

using UnityEngine;

namespace FictionEngine.Engine
{
    /// <summary>
    /// Counters keyed by hash, each with an optional clamp or loop behaviour applied after every
    /// update.
    /// </summary>
    public class Counters
    {
        private Dictionary<int, CounterBehavior> m_counters;

        public Counters()
        {
            m_counters = new Dictionary<int, CounterBehavior>();
        }

        /// <summary>
        /// Ajoute un compteur au input menu.
        /// L'idée est que si value est un compteur déjà existant, alors ajouter ce nouveau compteur prendra
        /// sa valeur comme base. Si le compteur value n'existe pas, alors la valeur de basea sera définie par this.value
        /// </summary>
        /// <param name="hash">Nom du compteur.</param>
        /// <param name="value">Valeur de base + éventuely valeur d'un autre compteur.</param>
        /// <param name="valueIsCounter">Prendre la valeur d'un compteur existant en guise de valeur de base.</param>
        public void AddCounter(int hash, int value, bool valueIsCounter, char behavior = 'n', int min = 0, int max = 0)
        {
            if ( m_counters.ContainsKey ( hash ) )
            {
                Debug.LogWarning ( "The key "+hash+" is already used to declare a counter.Choose another key to declare a new counter." );
                return;
            }


            if ( valueIsCounter )
            {
                value = GetValueOf ( value );
            }

            m_counters.Add ( hash, new CounterBehavior( value, behavior, min, max ) );
        }


        /// <summary>
        /// Update a counters with a given value or another counter's value. Callback associate arent't used in this method.
        /// </summary>
        /// <param name="hash">The name of the counter.</param>
        /// <param name="value">Value of the counter.</param>
        /// <param name="valueIsCounter">If You choose to use the value off another counter.</param>
        public void UpdateCounter(int hash, int value, bool valueIsCounter, char operatorToUse = '+')
        {
            // The source counter is resolved before the fallback below, so the AddCounter call
            // there gets a plain number.
            if ( valueIsCounter )
            {
                value = GetValueOf ( value );
            }


            if ( !m_counters.ContainsKey ( hash ) )
            {
                // An update to a missing counter creates it with the operand as its start value,
                // whatever the operator, and with no behaviour.
                AddCounter(hash, value, false, 'n', 0, 0);
                return;
            }
            


            m_counters[hash].SetValue ( value, operatorToUse );
        }



        public void RemoveCounter(int hash)
        {
            if ( m_counters.ContainsKey ( hash ) )
                m_counters.Remove ( hash );
        }


        /// <summary>
        /// Gets the countervalue by hash.
        /// </summary>
        /// <returns><c>true</c>, if countervalue was gotten, <c>false</c> otherwise.</returns>
        /// <param name="hash">Hashed name of the counter.</param>
        /// <param name="value">The value of the counter if found, -1 otherwise.</param>
        public bool GetCountervalue(int hash, out int value)
        {
            // -1 is also a valid counter value, so the return value is what tells a missing
            // counter apart from a real -1.
            value = -1;

            if ( !m_counters.ContainsKey ( hash ) )
                return false;

            value = m_counters [ hash ].value;

            return true;
        }

        private int GetValueOf(int hash)
        {
            if ( !m_counters.ContainsKey ( hash ) )
                return 0;

            return m_counters [ hash ].value;
        }



        /// <summary>
        /// Value and bounds for one counter. Behaviour 'c' clamps, 'l' wraps, and any other
        /// character leaves the value unbounded.
        /// </summary>
        private class CounterBehavior
        {
            public CounterBehavior(int value, char behavior, int min, int max)
            {
                this.value = value;
                this.behavior = behavior;
                this.min = min;
                this.max = max;
            }

            public int value
            {
                get;
                set;
            }

            public char behavior
            {
                get;
                set;
            }

            public int min
            {
                get;
                set;
            }

            public int max
            {
                get;
                set;
            }

            public void SetValue(int value, char operatorToUse)
            {
                switch ( operatorToUse )
                {
                    case '+': this.value += value; break;
                    case '-': this.value -= value; break;
                    case '*': this.value *= value; break;
                    // Integer division truncates toward zero, and a zero operand throws. ',' and
                    // unknown operators leave the value as it is but still apply the behaviour.
                    case '÷': this.value /= value; break;
                    case '=': this.value = value; break;
                    case ',': break;
                }

                ApplyBehavior ( );
            }



            private void ApplyBehavior()
            {
                switch ( behavior )
                {
                    // Clamp
                    case 'c': value = Mathf.Clamp ( value, min, max ); break;

                    // Loop
                    case 'l':

                    if ( value < min )
                    {
                        // Wraps so that max and min are adjacent. With min 0 and max 9, -1 becomes
                        // 9 and 10 becomes 0. Each wrap corrects only one range width, so a jump
                        // of more than a full range still lands out of bounds.
                        value = max - ( min - ( value + 1 ) );
                    }
                    else if ( value > max )
                    {
                        value = min + ( value - 1 - max );
                    }

                        break;
                }
            }
        }
    }
}
