/*
 * Holds delayed effects, each with a turn count. Update, called once per turn, counts down and
 * plays expired effects with Play(true) so they are not queued again.
 */
using System.Collections.Generic;

using FictionEngine.Engine.Effects;

namespace FictionEngine.Engine
{
	public class EffectsQueue
	{
		private List<Info> m_infos;


		public EffectsQueue()
		{
			m_infos = new List<Info> ( );
		}

		public void AddEffect(Effect effect)
		{
			bool match = false;

			for ( int i = 0; i < m_infos.Count; i++ )
			{
				// Adding the same effect instance again restarts its countdown instead of adding a
				// second entry.
				if ( m_infos [ i ].effect == effect )
				{
					m_infos [ i ].turnsLeft = effect.delayed;
					match = true;
					break;
				}
			}

			if ( !match )
			{
				m_infos.Add ( new Info ( effect, effect.delayed ) );
			}
		}




		public void Update()
		{
			// Runs backwards so RemoveAt does not shift entries still to be visited. For example,
			// an effect with delayed 2 plays on the second Update.
			for ( int i = m_infos.Count - 1; i >= 0; i-- )
			{
				--m_infos [ i ].turnsLeft;

				if ( m_infos [ i ].turnsLeft <= 0 )
				{
					m_infos [ i ].effect.Play ( true );
					m_infos.RemoveAt ( i );
				}
			}
		}



		private class Info
		{
			public Info(Effect effect, byte turnsLeft)
			{
				this.effect = effect;
				this.turnsLeft = turnsLeft;
			}

			public Effect effect{ get;set; }
			public byte turnsLeft{ get;set; }
		}
	}
}
