/*
 * Drives the Helper UI menu components through the frame host: panel switching, tab switching,
 * stacked lists with a tracked selection, form rows shown by a choice, and popups. Each test calls
 * Build.Fresh, builds its objects under a root that is still inactive, sets their fields, then
 * activates the root, so the fields are already in place when the components wake. It then
 * advances time with Host.Frame or Host.Frames before each assertion. RegisterPopup registers the
 * popup prefab under its resource path. It must run before ConfirmationPopupAction or
 * Popup.instance is used.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Helper.Animation;
using Helper.UI;
using Helper.Utilities;

using Xunit;

namespace HelperTests
{
    /// <summary>H2 panels and tabs, H3 lists, H5 popups.</summary>
    public class MenuTests
    {
        /// <summary>A list entry standing for its name.</summary>
        private class NameItem : ListItem
        {
            /// <summary>
            /// Returns the GameObject's name, so each test item has a distinct value without any
            /// extra fields.
            /// </summary>
            public override object GetValue()
            {
                return name;
            }
        }

        [Fact]
        public void ActivatePanelActionSlidesTheNamedPanelIn()
        {
            Build.Fresh();
            // Stays inactive until every panel and the action are attached, so PanelsManager sees
            // both panels when it wakes.
            GameObject menu = Build.Inactive("Menu");
            RectTransform root = menu.AddComponent<RectTransform>();
            // The root is as wide as each panel, 800, which gives the slide its travel distance;
            // the in-range check below relies on it.
            root.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 800f);
            PanelsManager manager = menu.AddComponent<PanelsManager>();
            RectTransform main = Build.Rect("Main", root, 800f, 600f);
            RectTransform options = Build.Rect("Options", root, 800f, 600f);
            main.gameObject.AddComponent<PanelItem>();
            options.gameObject.AddComponent<PanelItem>();
            Button button = Build.Ui<Button>("To Options", main);
            ActivatePanelAction action = button.gameObject.AddComponent<ActivatePanelAction>();
            // Must match the GameObject name of the target panel, because the action refers to the
            // panel only by this string.
            action.panelName = "Options";
            // Host.Click goes through onClick, so this listener is the only link between the
            // button and the panel switch.
            button.onClick.AddListener(action.Execute);
            menu.SetActive(true);
            Host.Frame();
            // After the first frame only the first panel, Main, is shown.
            Assert.False(options.gameObject.activeSelf);

            Host.Click(button);
            // Nine frames leave the slide partway, so the incoming panel is still off its resting
            // place.
            Host.Frames(9);
            // Sliding in over the old panel, whose blocker is up.
            Assert.InRange(options.anchoredPosition.x, 100f, 1100f);
            // Main has a Blocker child although the test adds none, and it is up while another
            // panel covers Main.
            Assert.True(main.FindChild("Blocker").gameObject.activeSelf);
            // Twenty-one frames in all end the slide at the origin, after which the covered panel
            // is hidden.
            Host.Frames(12);
            Assert.Equal(Vector2.zero, options.anchoredPosition);
            Assert.False(main.gameObject.activeSelf);

            // Going back shows the old panel under the leaving one, which rewinds then hides.
            manager.ActivatePanel("Main");
            // Main is active again as soon as ActivatePanel returns, before any frame runs.
            Assert.True(main.gameObject.activeSelf);
            // Twenty frames let the leaving panel rewind; after that it is hidden and Main's
            // blocker is down.
            Host.Frames(20);
            Assert.False(options.gameObject.activeSelf);
            Assert.False(main.FindChild("Blocker").gameObject.activeSelf);
        }

        [Fact]
        public void TabsManagerSwapsContentWhenTheTransitionEnds()
        {
            Build.Fresh();
            // Each tab has a Button child and a Content child, plus a CanvasGroup that starts
            // transparent and a CanvasFade that takes it to alpha 1 in 0.2 s.
            Tab[] tabs = new Tab[2];
            for (int i = 0; i < 2; i++)
            {
                RectTransform t = Build.Rect("Tab" + i, null);
                Build.Ui<Button>("Button", t);
                Build.Rect("Content", t);
                t.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
                t.gameObject.AddComponent<CanvasFade>().Initialize(Build.Args("Duration", 0.2f, "Target", 1f));
                // Tab is added last, after its Button, Content and fade exist.
                tabs[i] = t.gameObject.AddComponent<Tab>();
            }
            GameObject bar = Build.Inactive("Tabs");
            TabsManager manager = bar.AddComponent<TabsManager>();
            // start keeps its default, and the first assertions show that tab 0 then opens.
            manager.tabs = tabs;
            bar.SetActive(true);
            Host.Frames(15);
            Assert.True(tabs[0].content.activeSelf);
            // The shown tab's button is disabled, so that tab can't be selected again.
            Assert.False(tabs[0].button.interactable);

            manager.Select(1);
            Host.Frames(10);
            // After 10 frames the old content is still up, because the swap waits for the
            // transition to end.
            Assert.True(tabs[0].content.activeSelf);
            Host.Frames(20);
            Assert.Equal(1, manager.current);
            Assert.False(tabs[0].content.activeSelf);
            Assert.True(tabs[1].content.activeSelf);
            // The new tab's fade has reached its target of 1.
            Assert.Equal(1f, tabs[1].GetComponent<CanvasGroup>().alpha);
            // The buttons swap as well: the old tab can be chosen again and the new one can't.
            Assert.True(tabs[0].button.interactable);
            Assert.False(tabs[1].button.interactable);

            // With no tab shown at first, the selected one shows at once.
            GameObject none = Build.Inactive("No Tab");
            TabsManager first = none.AddComponent<TabsManager>();
            // With -1, no tab is shown when the bar wakes.
            first.start = -1;
            first.tabs = tabs;
            none.SetActive(true);
            // The first selection applies inside this call, with no frames run.
            first.Select(0);
            Assert.Equal(0, first.current);
            Assert.True(tabs[0].content.activeSelf);
        }

        [Fact]
        public void ListStacksItemsAndTracksTheSelection()
        {
            Build.Fresh();
            // The list is 300 wide and 0 high; its height grows with the items it holds.
            List list = Build.Ui<List>("Saves", null, 300f, 0f);
            ActivationListModule delete = Build.Ui<ActivationListModule>("Delete", null);
            // The event is created before any item is added, so the delete module hears every
            // selection change.
            list.onSelection = new List.ItemSelectionEvent();
            list.onSelection.AddListener(delete.OnSelection);
            // Item heights are 30, 40 and 20, and the stacking positions below are sums of these.
            NameItem a = Build.Ui<NameItem>("A", null, 300f, 30f);
            NameItem b = Build.Ui<NameItem>("B", null, 300f, 40f);
            NameItem c = Build.Ui<NameItem>("C", null, 300f, 20f);
            list.Add(a);
            list.Add(b);
            // b sits under a, offset by a's height of 30.
            Assert.Equal(-30f, b.rectTransform.anchoredPosition.y);
            // The list's height is the sum of its items, 30 + 40 = 70.
            Assert.Equal(70f, list.GetComponent<RectTransform>().rect.height);
            Assert.False(delete.gameObject.activeSelf);

            // Selection takes effect within the click, with no frames.
            Host.Click(b.GetComponent<Button>());
            Assert.Same(b, list.value);
            Assert.True(delete.gameObject.activeSelf);
            // The selected item's button is disabled while the item is selected.
            Assert.False(b.GetComponent<Button>().interactable);

            // Inserting on top slides the others down.
            list.Insert(c, 0);
            // Fifteen frames let the pushed-down items finish sliding.
            Host.Frames(15);
            // a now sits under c, at -20; b sits under both, at -(20 + 30) = -50.
            Assert.Equal(-20f, a.rectTransform.anchoredPosition.y);
            Assert.Equal(-50f, b.rectTransform.anchoredPosition.y);

            // Removing the selected item b clears the value, hides the delete module and
            // deactivates b.
            list.RemoveCurrent();
            Assert.Null(list.value);
            Assert.False(delete.gameObject.activeSelf);
            Assert.False(b.gameObject.activeSelf);
            // Only c and a remain, so the height is 20 + 30 = 50.
            Assert.Equal(50f, list.GetComponent<RectTransform>().rect.height);

            // An item already under a list when it wakes is selected by a click too.
            GameObject saved = Build.Inactive("Saved");
            saved.AddComponent<RectTransform>();
            NameItem old = Build.Ui<NameItem>("Old", saved.transform, 300f, 30f);
            // The List is added after its item is already a child, while the root is inactive.
            List other = saved.AddComponent<List>();
            saved.SetActive(true);
            Host.Click(old.GetComponent<Button>());
            Assert.Same(old, other.value);
        }

        [Fact]
        public void ConditionalItemShowsItsReorderableWhenTheChoiceMatches()
        {
            Build.Fresh();
            // The choice's buttons are its children; the assertions show its value is the index of
            // the button last clicked: 0 for Off, 1 for On.
            MultipleChoice choice = Build.Inactive("Mode").AddComponent<MultipleChoice>();
            Button off = Build.Ui<Button>("Off", choice.transform);
            Button on = Build.Ui<Button>("On", choice.transform);
            GameObject form = Build.Inactive("Form");
            form.AddComponent<RectTransform>();
            form.AddComponent<ReorderablesManager>();
            // Row heights are 20, 35 and 10, and the footer positions below follow from them.
            RectTransform name = Build.Rect("Name", form.transform, 100f, 20f);
            RectTransform extra = Build.Rect("Extra", form.transform, 100f, 35f);
            RectTransform footer = Build.Rect("Footer", form.transform, 100f, 10f);
            name.gameObject.AddComponent<Reorderable>().startActive = true;
            extra.gameObject.AddComponent<Reorderable>();
            // Only Name and Footer start shown; Extra waits for its condition.
            footer.gameObject.AddComponent<Reorderable>().startActive = true;
            ConditionalItem condition = extra.gameObject.AddComponent<ConditionalItem>();
            // The condition compares the choice against the string "1", and the test shows it
            // matches once the choice's value is 1.
            Host.SetField(condition, "m_conditions", new[] { new ConditionalItem.Condition { item = choice, value = "1" } });
            choice.gameObject.SetActive(true);
            // The choice is activated before the form, so it exists when the form's rows wake.
            form.SetActive(true);
            Host.Frames(15);
            Assert.Equal(0, choice.value);
            Assert.False(extra.gameObject.activeSelf);
            // With Extra hidden, Footer sits right under Name, at -20.
            Assert.Equal(-20f, footer.anchoredPosition.y);

            Host.Click(on);
            Host.Frames(15);
            Assert.Equal(1, choice.value);
            // The chosen button is disabled while it is the current choice.
            Assert.False(on.interactable);
            Assert.True(extra.gameObject.activeSelf);
            Assert.Equal(-20f, extra.anchoredPosition.y);
            // Extra takes Footer's old place at -20, and Footer moves down by Extra's 35, to -55.
            Assert.Equal(-55f, footer.anchoredPosition.y);

            Host.Click(off);
            Host.Frames(15);
            Assert.False(extra.gameObject.activeSelf);
            // Clicking Off hides Extra again, and Footer returns to -20.
            Assert.Equal(-20f, footer.anchoredPosition.y);
        }

        /// <summary>The popup prefab as the editor holds it under Resources/Prefabs/Popup.</summary>
        private static void RegisterPopup()
        {
            // Host.Prefab supplies the object that Host.Register stores below as the prefab.
            GameObject go = Host.Prefab("Popup");
            go.AddComponent<RectTransform>();
            RectTransform panel = Build.Rect("Panel", go.transform, 600f, 300f);
            CanvasFade fade = panel.gameObject.AddComponent<CanvasFade>();
            // A 0.2 s fade to alpha 1; the panel starts transparent so the fade is what shows it.
            Host.SetField(fade, "m_target", 1f);
            Host.SetField(fade, "m_duration", 0.2f);
            panel.GetComponent<CanvasGroup>().alpha = 0f;
            Popup popup = go.AddComponent<Popup>();
            // Each button is named after its field, so the tests can find it with
            // FindChild("m_ok") and the like.
            foreach (string button in new[] { "m_ok", "m_confirm", "m_cancel", "m_background" })
                Host.SetField(popup, button, Build.Ui<Button>(button, panel));
            Host.SetField(popup, "m_text", Build.Ui<Text>("Text", panel, 500f, 20f));
            Host.SetField(popup, "m_popupRectTransform", panel);
            Host.SetField(popup, "m_animations", new AnimationBase[] { fade });
            // Registered under the path the popup is loaded from.
            Host.Register("Prefabs/Popup", go);
        }

        [Fact]
        public void ConfirmationPopupActionAsksAndAnswers()
        {
            Build.Fresh();
            RegisterPopup();
            // English is needed for the exact message text asserted below.
            MultilangText.ChangeLanguage("English");
            ConfirmationPopupAction quit = Build.Inactive("Quit").AddComponent<ConfirmationPopupAction>();
            // The message type "Quit" selects the text "Do you really want to quit?".
            quit.hardCodedMessageType = "Quit";
            quit.onValidation = new UnityEvent();
            quit.onCancel = new UnityEvent();
            string answer = null;
            quit.onValidation.AddListener(() => answer = "yes");
            quit.onCancel.AddListener(() => answer = "no");

            quit.Execute();
            // Execute has created the popup, so the instance exists once it returns.
            Popup popup = Popup.instance;
            Host.Frames(15);
            Transform panel = popup.transform.FindChild("Panel");
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal("Do you really want to quit?", panel.FindChild("Text").GetComponent<Text>().text);
            Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
            // The confirmation layout shows Confirm and Cancel but not OK.
            Assert.False(panel.FindChild("m_ok").gameObject.activeSelf);

            Host.Click(panel.FindChild("m_cancel").GetComponent<Button>());
            // The cancel listener runs within the click, before the closing animation.
            Assert.Equal("no", answer);
            Host.Frames(15);
            Assert.False(popup.gameObject.activeSelf);

            // A message box answers through its OK button.
            bool? ok = null;
            // The callback receives true when OK is clicked.
            Popup.instance.Activate("Saved.", Popup.Type.MessageBox, v => ok = v);
            // The existing popup is reused, not created again.
            Assert.Same(popup, Popup.instance);
            Host.Frames(15);
            // A message box hides Cancel and keeps only OK.
            Assert.False(panel.FindChild("m_cancel").gameObject.activeSelf);
            Host.Click(panel.FindChild("m_ok").GetComponent<Button>());
            Assert.True(ok);

            // With no animation the popup closes at once.
            Host.Frames(15);
            // With an empty animation list there is nothing to wait for, so the popup hides within
            // the click.
            Host.SetField(popup, "m_animations", new AnimationBase[0]);
            popup.Activate("Saved.");
            Host.Click(panel.FindChild("m_ok").GetComponent<Button>());
            Assert.False(popup.gameObject.activeSelf);
        }
    }
}
