/*
 * Runs the story and coordinates every state object in the scene. Start builds the story, collects
 * the state objects sorted by priority and begins with an empty selection. Each selection runs as
 * a coroutine that notifies all state objects, waits for their asynchronous work, then either
 * cancels it, keeping the last selection and showing the error, or commits it to the story.
 * MoveNext then asks the story for the next objects and either picks one automatically or hands
 * them to the state objects for the player. Load queues saved indices that MoveNext consumes to
 * replay a path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Helper.Utilities;
using FictionEngine.Engine;

namespace FictionEngine.Template.Classic
{
    #region GameSystem
    //Manage the game
    public class GameSystem : MonoBehaviour
    {
        /// <summary>
        /// Automatic selections allowed in a row while loading before one is deferred by a frame.
        /// </summary>
        private const uint m_maxStackAuthorized = 100;

        private Story m_story;
        private int m_player;
        private bool m_online;

        private FictionStateObject[] m_stateObjs;
        /// <summary>
        /// Indices into the story's object list from a save, consumed front first while replaying.
        /// </summary>
        private List<int> m_queue;
        private bool m_loading;

        private IFictionObject m_last;
        private uint m_stack = 0;

        public bool ending { get; set; } = false;
        public bool loading { get { return m_loading; } }
        public IFictionObject last { get { return m_last; } }
        public int queue { get { return m_queue.Count; } }

        protected virtual void Awake()
        {
            m_queue = new List<int>();
        }

        protected virtual void Start()
        {

        }

        //Start the game
        public void Start(string file, int lang, int player, int maxPunchlines, bool online)
        {
            m_story = new Story(file, lang, maxPunchlines);
            m_player = player;
            m_online = online;

            m_stateObjs = FindObjectsOfType<FictionStateObject>();

            // The array is sorted in place, and this order is used for every notification
            // afterwards.
            SortByPriority(m_stateObjs);

            for (int i = 0; i < m_stateObjs.Length; i++) //Set player
            {
                m_stateObjs[i].SetGameData(m_player, m_online);
            }

            // A null selection skips notifying and selecting and goes straight to MoveNext, which
            // produces the first objects.
            Select(null);
        }

        /// <summary>
        /// Exchange sort by ascending GetPriority: after pass i, slot i holds the lowest remaining
        /// priority, so priorities 5, -100, 0 become -100, 0, 5.
        /// </summary>
        private void SortByPriority(FictionStateObject[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                for (int j = i; j < objs.Length; j++)
                {
                    if (i == j)
                    {
                        continue;
                    }

                    int priority1 = objs[i].GetPriority();
                    int priority2 = objs[j].GetPriority();

                    if (priority2 < priority1)
                    {
                        FictionStateObject tmp = objs[i];

                        objs[i] = objs[j];
                        objs[j] = tmp;
                    }
                }
            }
        }

        /// <summary>
        /// Compares references; returns -1 when the object is not in the story.
        /// </summary>
        public int IndexOf(IFictionObject obj) //Return id of fiction object
        {
            for (int i = 0; i < m_story.fictionObjects.Length; i++)
            {
                if (obj == m_story.fictionObjects[i])
                {
                    return i;
                }
            }

            return -1;
        }

        //Load save
        public void Load(int[] toLoad)
        {
            // Appends rather than replaces, so indices already queued stay ahead.
            for (int i = 0; i < toLoad.Length; i++)
            {
                m_queue.Add(toLoad[i]);
            }

            m_loading = true;
            // Restarts the count of consecutive automatic selections for this replay.
            m_stack = 0;

            // State objects only exist after Start, so a Load made before it calls no
            // OnStartLoading hooks.
            if (m_stateObjs != null)
            {
                for (int i = 0; i < m_stateObjs.Length; i++)
                {
                    m_stateObjs[i].OnStartLoading();
                }
            }
        }

        //Method to select an object.
        public void Select(IFictionObject obj, System.Action onValidation = null)
        {
            // Run as a coroutine so state objects can finish asynchronous work, such as a save,
            // before the story advances.
            StartCoroutine(SelectCoroutine(obj, onValidation));
        }

        //Called when an object is selected.
        private IEnumerator SelectCoroutine(IFictionObject obj, System.Action onValidation)
        {
            if (obj != null)
            {
                for (int i = 0; i < m_stateObjs.Length; i++)
                {
                    m_stateObjs[i].OnSelect(obj);
                }

                // Waits on each unfinished async in priority order; one that completed during an
                // earlier wait is skipped.
                for (int i = 0; i < m_stateObjs.Length; i++)
                {
                    if (m_stateObjs[i].async.keepWaiting)
                    {
                        yield return m_stateObjs[i].async;
                    }
                }

                bool cancel = false;
                string error = string.Empty;

                // Any cancelling state object cancels the selection; when several cancel, the
                // error of the last one in priority order is shown.
                for (int i = 0; i < m_stateObjs.Length; i++) //Cancel selection
                {
                    cancel = cancel || m_stateObjs[i].cancel;

                    if (m_stateObjs[i].cancel)
                    {
                        error = m_stateObjs[i].error;
                    }
                }

                if (cancel)
                {
                    for (int i = 0; i < m_stateObjs.Length; i++)
                    {
                        m_stateObjs[i].OnCancelSelect(obj);
                    }
                    // The previous selection stays current, and MoveNext below asks the story for
                    // the next objects again without a new Select.
                    obj = m_last;

                    Popup.instance.Activate(error);
                }
                else
                {
                    // Runs only for a selection that was not cancelled, before the story commits
                    // it.
                    if(onValidation != null)
                    {
                        onValidation();
                    }

                    m_story.Select(obj);

                    //Break on loading
                    if (m_queue.Count == 0 && loading)
                    {
                        // Loading ends on the first committed selection after the queue has
                        // emptied, and each state object is told.
                        m_loading = false;

                        for (int i = 0; i < m_stateObjs.Length; i++)
                        {
                            m_stateObjs[i].OnStopLoading();
                        }
                    }
                }
            }

            m_last = obj;
            MoveNext(obj);
        }

        //Move the selector to the next fiction objects
        public void MoveNext(IFictionObject obj)
        {
            IFictionObject[] nextObjs = m_story.MoveNext();

            // An empty result is a dead end: state objects get the ending flag and nothing is
            // selected.
            if (nextObjs.Length == 0)
            {
                for (int i = 0; i < m_stateObjs.Length; i++)
                {
                    m_stateObjs[i].OnDeadEnd(ending);
                }

                return;
            }

            bool autoSelect = false; //OnSelect must be auto called

            // When every next object is exactly a Node, not a subclass, one is picked
            // automatically and state objects are not notified.
            if (AreSystemObjs(nextObjs)) //Normal node
            {
                autoSelect = true;
            }
            else //Punchline
            {
                bool thisPlayerTurn = IsThisPlayerTurn();

                if (!ArePlayerInputs(nextObjs)) //All objs aren't in PlayerInput mode
                {
                    // Reached as soon as one object is not a player input; one object out of all
                    // of them is then drawn.
                    nextObjs = new IFictionObject[] { SelectRandom(nextObjs) };
                    autoSelect = true;
                }
                else if (m_queue.Count > 0 && m_queue[0] < m_story.fictionObjects.Length && nextObjs.Contains(m_story.fictionObjects[m_queue[0]])) //Select according to the queue during loading.
                {
                    // Reached only when the queued index is in range and among the current
                    // choices; a head that does not match stays queued and the choice falls to the
                    // player or bot below.
                    nextObjs = new IFictionObject[] { m_story.fictionObjects[m_queue[0]] };
                    m_queue.RemoveAt(0);

                    autoSelect = true;
                }
                else if (!thisPlayerTurn)
                {
                    // Online, another player's turn shows no choices and selects nothing here;
                    // offline, the bot picks.
                    if (m_online)
                    {
                        nextObjs = new IFictionObject[0];
                    }
                    else
                    {
                        nextObjs = new IFictionObject[] { SelectByBotPriority(nextObjs) };

                        autoSelect = true;
                    }
                }

                // State objects get the final choices and the auto-select flag; on this player's
                // turn with live choices nothing is selected until Select is called from
                // elsewhere.
                for (int i = 0; i < m_stateObjs.Length; i++)
                {
                    m_stateObjs[i].MoveNext(nextObjs, thisPlayerTurn, autoSelect);
                }
            }

            if (autoSelect) //Auto core
            {
                if (m_loading)
                {
                    // Automatic selections re-enter Select and MoveNext in the same call chain
                    // when nothing waits; while loading, every 100th one is deferred a frame and
                    // the count restarts.
                    m_stack++;

                    //Avoid stack overflow
                    if (m_stack >= m_maxStackAuthorized)
                    {
                        m_stack = 0;

                        StartCoroutine(WaitNextFrame(SelectRandom(nextObjs)));
                        return;
                    }
                }

                Select(SelectRandom(nextObjs));
            }
        }

        private IEnumerator WaitNextFrame(IFictionObject obj)
        {
            yield return null;

            Select(obj);
        }

        //Check if objects is a system object.
        private bool AreSystemObjs(IFictionObject[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].GetType() != typeof(Node))
                {
                    return false;
                }
            }

            return true;
        }

        //Check if all punch are in playerInput mode.
        private bool ArePlayerInputs(IFictionObject[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (!objs[i].isPlayerInput)
                {
                    return false;
                }
            }

            return true;
        }

        //Check if this player can play.
        public bool IsThisPlayerTurn()
        {
            return m_player == m_story.currentPlayer || m_player == -1; //Player || Debug mode
        }

        //Select a random punch
        private IFictionObject SelectRandom(IFictionObject[] objs)
        {
            // A single object is returned without drawing.
            if (objs.Length == 1)
            {
                return objs[0];
            }

            // The generator state is restored after the draw, so picks never advance it: the same
            // state and count give the same index until other code moves the state.
            Random.State currentState = Random.state;
            int index = Random.Range(0, objs.Length);

            Random.state = currentState;

            return objs[index];
        }

        //Randomly select a punchline located at the same priority level.
        private IFictionObject SelectByBotPriority(IFictionObject[] objs)
        {
            // Only custom punchlines are considered, and priorities start at 0. If none are
            // present, the choice is made at random among all the objects.
            byte highestPriority = 0;

            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] is CustomPunchline)
                {
                    CustomPunchline punch = (CustomPunchline)objs[i];

                    if (punch.botPriority > highestPriority)
                    {
                        highestPriority = punch.botPriority;
                    }
                }
            }

            // Bot priorities 2, 5, 5 keep the two objects at 5 and one of them is drawn;
            // non-custom objects are never picked while any custom punchline is present.
            List<IFictionObject> objToSelect = new List<IFictionObject>();

            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] is CustomPunchline)
                {
                    CustomPunchline punch = (CustomPunchline)objs[i];

                    if (punch.botPriority == highestPriority)
                    {
                        objToSelect.Add(punch);
                    }
                }
            }

            return SelectRandom(objToSelect.Count > 0 ? objToSelect.ToArray() : objs);
        }
        #endregion
    }
}
