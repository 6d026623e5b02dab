/*
 * Keeps a vertical, top-down stack of IListItem children with a single selection. Items found at
 * Awake, or later passed to Add and Insert, are subscribed so that a click on any of them comes
 * back through OnItemSelection. That handler stores the chosen item as the list's value, tells
 * every other item to reset, and raises onSelection. Items added at runtime are parented,
 * stretched to the list's width and laid out one under another. After each layout, the list's own
 * height is set to the sum of the item heights.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Helper.Animation;

namespace Helper.UI
{
    public class List : Item
    {
        /// <summary>
        /// Serializable so the event can be wired in the Inspector; it carries the selected item,
        /// or null when the selection is cleared.
        /// </summary>
        [Serializable]
        public class ItemSelectionEvent : UnityEngine.Events.UnityEvent<IListItem> {};
        public ItemSelectionEvent onSelection;

        private RectTransform m_rectTransform;
        /// <summary>
        /// Animation parameters reused for every item move. Only Target changes per call; Duration
        /// and Curve are copied in at Awake, so later Inspector edits to those fields are not
        /// picked up.
        /// </summary>
        private Hashtable m_hastable;
        private List<IListItem> m_items;
        public List<IListItem> items
        {
            get
            {
                return m_items;
            }
        }
        public float translationDuration = .2f;
        public AnimationCurve translationCurve = AnimationCurve.Linear(0, 0, 1, 1);

        /// <summary>
        /// GetComponentsInChildren without includeInactive skips inactive children, so items that
        /// start disabled are not in the list.
        /// </summary>
        void Awake()
        {
            m_rectTransform = GetComponent<RectTransform>();
            // Items already under this object at wake time are taken in child order.
            m_items = GetComponentsInChildren<IListItem>().ToList<IListItem>();
            // Items found here are subscribed but not reparented or laid out; only items passed to
            // Add or Insert go through SetItem and RepositionItems.
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].onSelection += OnItemSelection;
            }
            m_hastable = new Hashtable();
            m_hastable.Add("Duration", translationDuration);
            m_hastable.Add("Curve", translationCurve);
            m_hastable.Add("Target", Vector2.zero);
        }

        /// <summary>
        /// Appends at the bottom, and every item is snapped to its place without animation.
        /// </summary>
        public void Add(IListItem item)
        {
            m_items.Add(item);
            SetItem(item);
            RepositionItems(false);
            item.SetActive(true);
            item.onSelection += OnItemSelection;
        }

        /// <summary>
        /// at must be between 0 and Count, or List.Insert throws. The items below the new one slide
        /// down by its height: with heights of 50, inserting at 0 moves the old items to -50 and
        /// -100.
        /// </summary>
        public void Insert(IListItem item, int at)
        {
            m_items.Insert(at, item);
            SetItem(item);
            RepositionItems(true);
            item.SetActive(true);
            item.onSelection += OnItemSelection;
        }

        /// <summary>
        /// Unsubscribes the item, hides it through SetActive(false), then animates the remaining
        /// items up to close the gap. If the removed item was the selection, the selection is
        /// cleared and onSelection fires with null.
        /// </summary>
        public void Remove(IListItem item)
        {
            item.onSelection -= OnItemSelection;
            m_items.Remove(item);
            item.SetActive(false);
            RepositionItems(true);
            if(m_value == item)
            {
                OnItemSelection(null);
            }
        }

        /// <summary>
        /// The cast expects value to hold an IListItem, which is what OnItemSelection stores.
        /// </summary>
        public void RemoveCurrent()
        {
            if (value != null)
            {
                Remove((IListItem)value);
            }
        }

        /// <summary>
        /// Returns early if Awake has not run yet. Each item is unsubscribed and its Destroy is
        /// called before the list is emptied; the list's height is not recomputed here.
        /// </summary>
        public void Clear()
        {
            if (m_items == null)
                return;

            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].onSelection -= OnItemSelection;
                m_items[i].Destroy();
            }
            m_items.Clear();

            OnItemSelection(null);
        }

        /// <summary>
        /// Shared handler for item clicks, and also called with null by Remove and Clear. Every
        /// item other than the chosen one gets OnOtherItemSelection, so passing null resets all
        /// items.
        /// </summary>
        private void OnItemSelection(IListItem item)
        {
            m_value = item;
            Change();

            for(int i = 0; i < m_items.Count; i++)
            {
                if(m_items[i] != item)
                    m_items[i].OnOtherItemSelection();
            }

            if (onSelection != null)
                onSelection.Invoke(item);
        }

        /// <summary>
        /// Anchors the item to the top edge across the full width with a top-centre pivot and sizes
        /// it to the list's current width. Its position stays at zero until RepositionItems runs.
        /// </summary>
        private void SetItem(IListItem item)
        {
            item.rectTransform.SetParent(m_rectTransform);
            item.rectTransform.localScale = Vector3.one;
            item.rectTransform.anchoredPosition3D = Vector3.zero;
            item.rectTransform.pivot = new Vector2(.5f, 1);
            item.rectTransform.anchorMin = Vector2.up;
            item.rectTransform.anchorMax = Vector2.one;
            item.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_rectTransform.rect.width);
        }

        /// <summary>
        /// Walks the items in order, keeping a running total of heights, and puts each item's top
        /// at minus that total. Example: heights 30, 50 and 20 give y values of 0, -30 and -80, and
        /// a list height of 100. With translate, each move is animated by a MoveToUI created from
        /// the shared parameters; otherwise positions are set at once.
        /// </summary>
        private void RepositionItems(bool translate)
        {
            float currentY = 0;

            for (int i = 0; i < m_items.Count; i++)
            {
                if(m_items[i].rectTransform.anchoredPosition.y != currentY)
                {
                    if (translate)
                    {
                        m_hastable["Target"] = new Vector2(m_items[i].rectTransform.anchoredPosition.x, -currentY);
                        AnimationBase.Create<MoveToUI>(m_items[i].gameObject, m_hastable, false);
                    }
                    else
                    {
                        m_items[i].rectTransform.anchoredPosition = new Vector2(m_items[i].rectTransform.anchoredPosition.x, -currentY);
                    }
                }

                currentY += m_items[i].rectTransform.rect.height;
            }

            m_rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, currentY);
        }
    }
}
