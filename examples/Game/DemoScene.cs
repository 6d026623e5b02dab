using System;
using System.Collections.Generic;
using Helper.Animation;
using Helper.UI;
using Helper.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FictionEngine.Template.Classic;

namespace FictionEngine.Game
{
    /// <summary>
    /// Plays the part of the game's scene: builds its objects and the template prefab as the
    /// editor would hold them, and reads what the screen shows.
    /// </summary>
    public static class DemoScene
    {
        /// <summary> The achievements action (it deactivates itself, so Find does not see it). </summary>
        private static GameCenterAction s_achievements;

        #region Build

        /// <summary>
        /// Registers the prefabs, then builds the scene and wakes it, as a scene load does.
        /// </summary>
        /// <param name="resources">The game's Resources folder.</param>
        public static void Build(string resources)
        {
            Host.resourcesPath = resources;

            GameObject message = Prefab("Prefabs/Message", "Message", typeof(Image), typeof(CanvasGroup));
            Child(message.transform, "Text", typeof(Text));
            GameObject picture = Prefab("Prefabs/Picture", "Picture", typeof(CanvasGroup));
            Child(picture.transform, "Image", typeof(Image));

            GameObject button = Prefab("Prefabs/Button", "Button", typeof(FictionButton));
            Child(button.transform, "Text", typeof(Text));
            Child(button.transform, "Recipient", typeof(Image));

            Child(Prefab("Prefabs/Input Required", "Input Required", typeof(GraphicFeedback)).transform, "Text", typeof(Text)).GetComponent<Text>().text = "Tap to continue";
            Child(Prefab("Prefabs/Kinematic", "Kinematic").transform, "Shot", typeof(Image));
            Child(Prefab("Prefabs/Background Name", "Background Name", typeof(BackgroundName)).transform, "Text", typeof(Text));
            BuildPopup();
            BuildTemplate();
            Host.RegisterScene("Game", () => BuildScene(message, picture));
            SceneManager.LoadScene("Game");
        }

        /// <summary>
        /// The scene's objects, built again when the scene reloads.
        /// </summary>
        private static void BuildScene(GameObject message, GameObject picture)
        {
            GameObject canvas = new GameObject("Canvas");

            canvas.AddComponent<Canvas>();
            canvas.SetActive(false);

            GameObject background = Child(canvas.transform, "Background", typeof(Background), typeof(OnOffEvent));
            GameObject character = Child(canvas.transform, "Character", typeof(BackgroundItem));
            GameObject fade = Child(canvas.transform, "Fade", typeof(CanvasFade));
            OnOffEvent hide = background.GetComponent<OnOffEvent>();

            Host.SetField(background.GetComponent<Background>(), "character", character.GetComponent<BackgroundItem>());
            Host.SetField(background.GetComponent<Background>(), "fade", fade.GetComponent<CanvasFade>());
            Host.SetField(fade.GetComponent<CanvasFade>(), "m_target", 1f);
            fade.GetComponent<CanvasGroup>().alpha = 0;
            Host.SetField(background.GetComponent<Background>(), "hideEvent", hide);
            Host.SetField(hide, "onExecute", new OnOffEvent.BoolEvent());
            Host.SetField(hide, "onOn", new UnityEvent());
            Host.SetField(hide, "onOff", new UnityEvent());

            Child(canvas.transform, "Player Input", typeof(PlayerInputFeedback));
            GameObject checkpoint = Child(canvas.transform, "Checkpoint", typeof(CheckpointButton), typeof(Button), typeof(ReloadCurrentSceneAction));
            Child(checkpoint.transform, "Text", typeof(Text)).GetComponent<Text>().text = "Back to the checkpoint";
            GameObject end = Child(canvas.transform, "The End", typeof(Text));
            UnityEvent onEnding = new UnityEvent();

            end.SetActive(false);
            onEnding.AddListener(() => end.SetActive(true));
            Host.SetField(Child(canvas.transform, "Ending", typeof(Ending)).GetComponent<Ending>(), "onEnding", onEnding);
            GameLoader loader = Child(canvas.transform, "Game", typeof(GameSystem), typeof(GameLoader), typeof(Queue)).GetComponent<GameLoader>();
            checkpoint.GetComponent<Button>().onClick.AddListener(loader.LoadLastCheckpoint);
            checkpoint.GetComponent<Button>().onClick.AddListener(checkpoint.GetComponent<ReloadCurrentSceneAction>().Execute);
            // After the loader, whose Start collects it before its own Start hides it.
            Child(canvas.transform, "Recovery", typeof(RecoveryScreen), typeof(CanvasFade));
            Host.SetField(Child(canvas.transform, "Recipients", typeof(Recipients)).GetComponent<Recipients>(), "m_recipients", new Recipients.Recipient[0]);
            Host.SetField(Child(canvas.transform, "Pooler", typeof(ObjectsPooler)).GetComponent<ObjectsPooler>(), "m_pools", new ObjectsPooler.Pool[]
            {
                new ObjectsPooler.Pool { prefab = message, instances = 10 },
                new ObjectsPooler.Pool { prefab = picture, instances = 4 }
            });
            Child(canvas.transform, "Configuration", typeof(ConfigurationFactory));

            canvas.SetActive(true);
            BuildInterfaceButtons();
        }

        /// <summary>
        /// The hide-interface button over the template's UI (the button's onClick calls it, as the
        /// scene wires it) and the achievements action.
        /// </summary>
        private static void BuildInterfaceButtons()
        {
            GameObject hide = new GameObject("Hide Interface");

            hide.SetActive(false);
            hide.AddComponent<Button>();
            hide.GetComponent<Button>().onClick.AddListener(hide.AddComponent<HideGUIButton>().onClick);
            hide.GetComponent<HideGUIButton>()._canvasReceiver = GameObject.Find("Classic(Clone)").GetComponent<CanvasFade>();
            hide.SetActive(true);
            s_achievements = new GameObject("Achievements").AddComponent<GameCenterAction>();
        }

        /// <summary>
        /// The template "Templates/Classic": UI manager, flow and its content, buttons, feedbacks,
        /// messages creator, music manager and kinematics loader.
        /// </summary>
        private static void BuildTemplate()
        {
            GameObject template = Prefab("Templates/Classic", "Classic", typeof(Canvas), typeof(CanvasGroup), typeof(CanvasFade));

            // The interface fades in at the start; the hide-interface button rewinds and plays it.
            template.GetComponent<CanvasGroup>().alpha = 0f;
            Host.SetField(template.GetComponent<CanvasFade>(), "m_target", 1f);
            Host.SetField(template.GetComponent<CanvasFade>(), "m_duration", 0.2f);
            Host.SetField(template.GetComponent<CanvasFade>(), "m_playAtStart", true);

            Child(template.transform, "UI Manager", typeof(MobileUIManager));
            GameObject flow = Child(template.transform, "Flow", typeof(MobileFlow));
            RectTransform content = Child(flow.transform, "Content").GetComponent<RectTransform>();

            Stretch(flow.GetComponent<RectTransform>());
            flow.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
            content.anchorMin = new Vector2(0, 1);
            content.anchorMax = Vector2.one;
            content.pivot = new Vector2(0.5f, 1);
            content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, flow.GetComponent<RectTransform>().rect.width);
            content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
            Host.SetField(flow.GetComponent<MobileFlow>(), "m_content", content);

            Stretch(Child(template.transform, "Buttons", typeof(MobileButtons)).GetComponent<RectTransform>());
            RectTransform feedbacks = Child(template.transform, "Feedbacks", typeof(FeedbacksContainer)).GetComponent<RectTransform>();

            Stretch(feedbacks);
            feedbacks.pivot = new Vector2(0.5f, 0);

            // The online scene's feedbacks: the other player's turn and the wait for the room.
            if (Equals(PlayerSettings.instance.Get("Online"), true))
            {
                Child(feedbacks, "Other Player Turn", typeof(OtherPlayerTurnFeedback), typeof(GraphicFeedback));
                Child(feedbacks, "Waiting Validation", typeof(WaitingValidationFeedback), typeof(GraphicFeedback));
            }

            Host.SetField(Child(template.transform, "Messages Creator", typeof(MessagesCreator)).GetComponent<MessagesCreator>(), "m_skins", new MessagesCreator.Skin[]
            {
                Skin("Narrator", false, new Color(0.8f, 0.8f, 0.8f, 1)),
                Skin("Mara", false, new Color(1, 0.9f, 0.6f, 1)),
                Skin("Jo", false, new Color(0.7f, 1, 0.7f, 1)),
                Skin("Player", true, new Color(0.6f, 0.8f, 1, 1))
            });
            Child(template.transform, "Music", typeof(MusicManager));
            Stretch(Child(template.transform, "Kinematics", typeof(KinematicsLoader)).GetComponent<RectTransform>());
        }

        /// <summary>
        /// The popup prefab Helper's Popup loads: its buttons, text and fade.
        /// </summary>
        private static void BuildPopup()
        {
            GameObject popup = Prefab("Prefabs/Popup", "Popup", typeof(Popup), typeof(CanvasFade));
            Popup component = popup.GetComponent<Popup>();

            foreach (string name in new[] { "m_ok", "m_confirm", "m_cancel", "m_background" })
            {
                Host.SetField(component, name, Child(popup.transform, name.Substring(2), typeof(Button)).GetComponent<Button>());
            }

            Host.SetField(component, "m_text", Child(popup.transform, "Text", typeof(Text)).GetComponent<Text>());
            Host.SetField(component, "m_popupRectTransform", popup.GetComponent<RectTransform>());
            Host.SetField(popup.GetComponent<CanvasFade>(), "m_target", 1f);
            Host.SetField(popup.GetComponent<CanvasFade>(), "m_duration", 0.2f);
            Host.SetField(component, "m_animations", new Helper.Animation.AnimationBase[] { popup.GetComponent<CanvasFade>() });
        }

        private static MessagesCreator.Skin Skin(string name, bool right, Color color)
        {
            return new MessagesCreator.Skin { name = name, right = right, color = color, margin = new Vector3(8, 8, 16), padding = 12 };
        }

        /// <summary>
        /// A prefab registered under its Resources path: nothing in it wakes before it is
        /// instantiated.
        /// </summary>
        private static GameObject Prefab(string path, string name, params Type[] components)
        {
            GameObject go = Host.Prefab(name);

            go.AddComponent<RectTransform>();

            foreach (Type type in components)
            {
                go.AddComponent(type);
            }

            Host.Register(path, go);

            return go;
        }

        /// <summary>
        /// A child UI object; its components wake with its parent.
        /// </summary>
        private static GameObject Child(Transform parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name);

            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);

            foreach (Type type in components)
            {
                go.AddComponent(type);
            }

            return go;
        }

        /// <summary>
        /// Fills the parent.
        /// </summary>
        private static void Stretch(RectTransform rect)
        {
            Rect parent = ((RectTransform)rect.parent).rect;

            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parent.width);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parent.height);
        }

        #endregion

        #region Screen

        /// <summary>
        /// The messages of the flow, chunk by chunk; the player's side starts with "> ", a
        /// picture shows as "[picture name]".
        /// </summary>
        public static List<List<string>> Messages()
        {
            List<List<string>> chunks = new List<List<string>>();
            Transform content = GameObject.Find("Content").transform;

            for (int i = 0; i < content.childCount; i++)
            {
                List<string> messages = new List<string>();
                Transform chunk = content.GetChild(i);

                for (int j = 0; j < chunk.childCount; j++)
                {
                    RectTransform message = (RectTransform)chunk.GetChild(j);
                    Text text = message.GetComponentInChildren<Text>();
                    string shown = text != null ? text.text : "[picture " + message.GetComponentInChildren<Image>().sprite.name + "]";

                    messages.Add((message.pivot.x == 1 ? "> " : "") + shown);
                }

                chunks.Add(messages);
            }

            return chunks;
        }

        /// <summary>
        /// The choices offered: the active buttons while the buttons show, and the checkpoint
        /// button while it shows.
        /// </summary>
        public static List<Button> Choices()
        {
            List<Button> choices = new List<Button>();
            Buttons buttons = UnityEngine.Object.FindObjectOfType<Buttons>();
            GameObject checkpoint = GameObject.Find("Checkpoint");

            if (buttons != null && buttons.visible)
            {
                foreach (FictionButton button in buttons.GetComponentsInChildren<FictionButton>())
                {
                    choices.Add(button.button);
                }
            }

            if (checkpoint != null)
            {
                choices.Add(checkpoint.GetComponent<Button>());
            }

            return choices;
        }

        /// <summary>
        /// The popup's text while it shows, else null.
        /// </summary>
        public static string PopupText()
        {
            Popup popup = UnityEngine.Object.FindObjectOfType<Popup>();

            return popup != null ? popup.GetComponentInChildren<Text>().text : null;
        }

        /// <summary>
        /// The feedbacks shown.
        /// </summary>
        public static List<string> Feedbacks()
        {
            List<string> shown = new List<string>();

            foreach (GraphicFeedback feedback in UnityEngine.Object.FindObjectsOfType<GraphicFeedback>())
            {
                shown.Add(feedback.name);
            }

            foreach (string screen in new[] { "Recovery", "The End" })
            {
                if (GameObject.Find(screen) != null)
                {
                    shown.Add(screen);
                }
            }

            return shown;
        }

        /// <summary>
        /// What the screen shows and plays beside the flow: background (and its name while it
        /// shows), character, the musics playing, the sound and the kinematic's shot.
        /// </summary>
        public static List<string> Media()
        {
            List<string> media = new List<string>();
            BackgroundName name = UnityEngine.Object.FindObjectOfType<BackgroundName>();
            MusicManager music = UnityEngine.Object.FindObjectOfType<MusicManager>();
            Image shot = UnityEngine.Object.FindObjectOfType<KinematicsLoader>().GetComponentInChildren<Image>();

            media.Add("background " + GameObject.Find("Background").GetComponent<BackgroundItem>().currentName);

            if (name != null)
            {
                media.Add("name " + name.GetComponentInChildren<Text>().text);
            }

            media.Add("character " + GameObject.Find("Character").GetComponent<BackgroundItem>().currentName);

            foreach (AudioSource source in music.GetComponentsInChildren<AudioSource>())
            {
                if (source.isPlaying)
                {
                    media.Add((source.gameObject == music.gameObject ? "sound " : "music ") + source.clip.name);
                }
            }

            if (shot != null)
            {
                media.Add("kinematic " + shot.sprite.name);
            }

            return media;
        }

        /// <summary>
        /// Presses the hide-interface button; tells what happened.
        /// </summary>
        public static string HideInterface()
        {
            Button button = UnityEngine.Object.FindObjectOfType<HideGUIButton>().GetComponent<Button>();

            if (!button.interactable)
            {
                return "(the hide-interface button is locked while the popup shows)";
            }

            Host.Click(button);

            return GameObject.Find("Classic(Clone)").GetComponent<CanvasGroup>().blocksRaycasts ? "(interface shown)" : "(interface hidden)";
        }

        /// <summary>
        /// Runs the achievements action; tells whether the achievements screen opened.
        /// </summary>
        public static string ShowAchievements()
        {
            int shown = Host.achievementsShown;

            s_achievements.Execute();

            return Host.achievementsShown > shown ? "(achievements screen opened)" : "(sign-in failed: no achievements screen)";
        }

        /// <summary>
        /// The player's tap on the screen (an EventTrigger in the scene).
        /// </summary>
        public static void Tap()
        {
            UnityEngine.Object.FindObjectOfType<Queue>().Tap();
        }

        #endregion
    }
}
