using System.Collections.Generic;

using UnityEngine;

using Helper.Utilities;

using FictionEngine.Engine.Effects;

namespace FictionEngine.Engine
{
	/// <summary>
	/// The story runtime: walks the objects of a story file for its players, with their tags, the
	/// counters and the delayed effects.
	/// </summary>
	public class Story : IStory
	{
		/// <summary>
		/// The last story created.
		/// </summary>
		public static Story current
		{
			get;
			private set;
		}



		#region Variables
		/// <summary>
		/// The story files lie in Resources at "Fiction Engine/Stories/&lt;file&gt;_&lt;lang&gt;".
		/// </summary>
		private const string m_storiesFolder = "Fiction Engine/Stories/";

		private readonly int m_startHash = Animator.StringToHash("Start");

		private IFictionObject[] m_fictionObjects;
		private IFictionObject m_last;

		private Player[] m_players;
		private Counters m_counters;
		private EffectsQueue m_effectsQueue;

		private int m_currentPlayer;
		private int m_currentLang;
		#endregion



		#region Constructor
		/// <summary>
		/// Loads the file; the number of players is the engine setting "Players" (one when absent).
		/// </summary>
		public Story(string file, int lang, int maxPunchlines)
		{
			current = this;

			this.maxPunchlines = maxPunchlines;
			switchPlayerNextTurn = true;

			m_counters = new Counters();
			m_effectsQueue = new EffectsQueue();

			object players;
			int count = EngineSettings.instance.fields.TryGetValue("Players", out players) ? (int)players : 1;

			m_players = new Player[count];

			for (int i = 0; i < count; i++)
			{
				m_players[i] = new Player();
			}

			LoadFile(file, lang);

			FictionEngineDebug.instance.AddStory(this);
		}
		#endregion



		#region Properties
		/// <summary>
		/// The objects of the loaded file; children are indexes into this array.
		/// </summary>
		public IFictionObject[] fictionObjects
		{
			get
			{
				return m_fictionObjects;
			}
		}

		public int currentLang
		{
			get
			{
				return m_currentLang;
			}
		}

		public int currentPlayer
		{
			get
			{
				return m_currentPlayer;
			}
		}

		public int maxPunchlines
		{
			get;
			set;
		}

		public bool switchPlayerNextTurn
		{
			get;
			set;
		}
		#endregion



		#region Walk
		/// <summary>
		/// Loads a story file; the walk restarts from its start objects, while tags, counters and
		/// players carry over.
		/// </summary>
		public void LoadFile(string file, int lang)
		{
			ObjectsContainer container;
			DataManager.LoadBinaryData(Resources.Load<TextAsset>(m_storiesFolder + file + "_" + lang).bytes, out container);

			m_currentLang = lang;
			m_last = null;
			m_fictionObjects = new IFictionObject[container.objects.Length];

			for (int i = 0; i < m_fictionObjects.Length; i++)
			{
				m_fictionObjects[i] = (IFictionObject)container.objects[i];
				m_fictionObjects[i].Initialize(this, lang);
			}
		}


		/// <summary>
		/// The objects that may follow the last selected one (the start objects before any
		/// selection) for the current player; empty at a dead end.
		/// </summary>
		public IFictionObject[] MoveNext()
		{
			List<IFictionObject> candidates = new List<IFictionObject>();

			if (m_last == null)
			{
				for (int i = 0; i < m_fictionObjects.Length; i++)
				{
					if (m_fictionObjects[i].IsTaged(m_startHash))
						candidates.Add(m_fictionObjects[i]);
				}
			}
			else if (m_last.children != null)
			{
				for (int i = 0; i < m_last.children.Length; i++)
				{
					candidates.Add(m_fictionObjects[m_last.children[i]]);
				}
			}

			candidates.RemoveAll(o => !IsAvailable(o));

			// An object that another one has priority over is dropped.
			List<IFictionObject> next = candidates.FindAll(o => !candidates.Exists(other => other.HasPriorityOver(o)));

			if (next.Count > maxPunchlines)
				next.RemoveRange(maxPunchlines, next.Count - maxPunchlines);

			return next.ToArray();
		}


		/// <summary>
		/// The delayed effects take a turn, then the object is used and its effects play. After a
		/// player input the turn passes to the next player, unless an effect prevented it.
		/// </summary>
		public void Select(IFictionObject obj)
		{
			// Set first, so that a LoadFile effect restarts the walk from the new file's start.
			m_last = obj;

			m_effectsQueue.Update();

			obj.Select();

			if (obj.effects != null)
			{
				for (int i = 0; i < obj.effects.Length; i++)
				{
					obj.effects[i].Play();
				}
			}

			if (obj.isPlayerInput)
			{
				if (switchPlayerNextTurn)
					m_currentPlayer = (m_currentPlayer + 1) % m_players.Length;

				switchPlayerNextTurn = true;
			}
		}


		private bool IsAvailable(IFictionObject obj)
		{
			if (obj.used || !obj.mask.AffectPlayer(m_currentPlayer) || !m_players[m_currentPlayer].ContainsAllTagS(obj.hashedTags))
				return false;

			if (obj.counters != null)
			{
				for (int i = 0; i < obj.counters.Length; i++)
				{
					int value;

					if (!m_counters.GetCountervalue(obj.counters[i].hash, out value) || !obj.counters[i].CompareTo(value))
						return false;
				}
			}

			return true;
		}
		#endregion



		#region Counters
		public void AddCounter(int hash, int value, bool valueIsCounter, char behavior, int min, int max)
		{
			m_counters.AddCounter(hash, value, valueIsCounter, behavior, min, max);
		}

		public void UpdateCounter(int hash, int value, bool valueIsCounter, char operatorToUse)
		{
			m_counters.UpdateCounter(hash, value, valueIsCounter, operatorToUse);
		}

		public void RemoveCounter(int hash)
		{
			m_counters.RemoveCounter(hash);
		}

		/// <summary>
		/// The counter's value, -1 when there is none.
		/// </summary>
		public int GetCounterValue(int hash)
		{
			int value;
			m_counters.GetCountervalue(hash, out value);

			return value;
		}
		#endregion



		#region Tags
		public void AddTags(int[] tags, PlayersMask mask)
		{
			for (int i = 0; i < m_players.Length; i++)
			{
				if (mask.AffectPlayer(i))
					m_players[i].AddTags(tags);
			}
		}

		public void RemoveTags(int[] tags, PlayersMask mask)
		{
			for (int i = 0; i < m_players.Length; i++)
			{
				if (mask.AffectPlayer(i))
					m_players[i].RemoveTags(tags);
			}
		}

		public void BanishTags(int[] tags, PlayersMask mask)
		{
			for (int i = 0; i < m_players.Length; i++)
			{
				if (mask.AffectPlayer(i))
					m_players[i].BanishTags(tags);
			}
		}
		#endregion



		#region Effects
		public void AddEffectToQueue(Effect effect)
		{
			m_effectsQueue.AddEffect(effect);
		}
		#endregion
	}
}
