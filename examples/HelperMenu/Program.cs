using System;
using System.IO;

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

using Helper.Animation;
using Helper.UI;
using Helper.Utilities;

namespace HelperMenu
{
    /// <summary>
    /// The Helper library's example: builds a small menu with the library's controls (two panels, a
    /// button that switches them, a volume slider saved as a setting, a quit button that asks through
    /// a popup) and runs it through the Unity stand-in frame by frame, printing what happens.
    /// </summary>
    public static class Program
    {
        #region Fields
        /// <summary>
        /// Set by BuildMenu and read by Main and Print to report each panel's position and whether
        /// it is active.
        /// </summary>
        private static RectTransform m_main;
        private static RectTransform m_settings;
        /// <summary>
        /// The same mixer is handed to the volume setting's group and read back in Main, so the
        /// slider's effect can be checked directly.
        /// </summary>
        private static AudioMixer m_mixer = new AudioMixer();
        /// <summary>
        /// Total frames run so far; Print divides it by 60 to show simulated seconds.
        /// </summary>
        private static int m_frames;
        #endregion

        #region Main
        /// <summary>Runs the menu; the first argument is the language (English or French).</summary>
        public static void Main(string[] args)
        {
            Host.resourcesPath = Path.Combine(FindRoot(), "003_FictionEngine", "Resources");
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "HelperMenu");
            // Removing the previous run's file makes the later File.Exists check report only a
            // save made during this run.
            File.Delete(Path.Combine(Application.persistentDataPath, "settings.dat"));
            MultilangText.ChangeLanguage(args.Length > 0 ? args[0] : "English");
            // Registered before the menu is built, so it is in place by the time the Quit button
            // asks for a popup.
            RegisterPopup();
            Transform menu = BuildMenu();
            // 0.1 s at 60 frames per second rounds to 6 frames.
            Run(0.1f);
            Print("Menu built");

            Click(menu, "Main/Settings");
            Run(0.1f);
            Print("Settings clicked, the panel slides in, now at x " + m_settings.anchoredPosition.x);
            // After 0.1 + 0.1 + 0.4 s, Print shows 36 frames as 0.6 s.
            Run(0.4f);
            Print("Slide done");

            Slider music = Find(menu, "Settings/Music").GetComponent<Slider>();
            music.value = 0.8f;
            float volume;
            m_mixer.GetFloat("Music", out volume);
            Print("Music slider at 0.8: mixer volume " + volume + " dB");
            // The file check comes after a further 60 frames past the slider change.
            Run(1f);
            Print("Slider at rest: settings saved = " + File.Exists(Path.Combine(Application.persistentDataPath, "settings.dat")));

            Click(menu, "Settings/Back");
            Run(0.5f);
            Print("Back clicked");

            Click(menu, "Main/Quit");
            Run(0.5f);
            Print("Quit clicked: popup says \"" + Popup.instance.GetComponentInChildren<Text>().text + "\"");
            Click(Popup.instance.transform, "Panel/Cancel");
            Run(0.5f);
            Print("Cancel clicked");
            Click(menu, "Main/Quit");
            Run(0.5f);
            // Print follows the confirm click with no frames run in between.
            Click(Popup.instance.transform, "Panel/Confirm");
            Print("Quit confirmed: application quit = " + Host.quitRequested);
        }
        #endregion

        #region Menu
        /// <summary>The menu as a scene holds it; it wakes once its fields are set.</summary>
        private static Transform BuildMenu()
        {
            RectTransform menu = Rect("Menu", null, Screen.width, Screen.height);
            menu.gameObject.SetActive(false);
            menu.gameObject.AddComponent<PanelsManager>();

            m_main = Rect("Main", menu, Screen.width, Screen.height);
            m_main.gameObject.AddComponent<PanelItem>();
            Label(Rect("Title", m_main, 600f, 80f), 3);
            OpenPanel(Button("Settings", m_main, 4), "Settings");
            ConfirmationPopupAction quit = Button("Quit", m_main, 11).gameObject.AddComponent<ConfirmationPopupAction>();
            quit.hardCodedMessageType = "Quit";
            // The two events are created here so the listeners below have events to attach to.
            quit.onValidation = new UnityEvent();
            quit.onCancel = new UnityEvent();
            quit.onValidation.AddListener(quit.gameObject.AddComponent<QuitApplicationAction>().Execute);
            quit.onCancel.AddListener(() => Console.WriteLine("  (the player stays)"));
            // The button's click only calls Execute; the popup's answer then raises onValidation
            // or onCancel.
            quit.GetComponent<Button>().onClick.AddListener(quit.Execute);

            m_settings = Rect("Settings", menu, Screen.width, Screen.height);
            m_settings.gameObject.AddComponent<PanelItem>();
            VolumeSetting music = Rect("Music", m_settings, 600f, 40f).gameObject.AddComponent<Slider>().gameObject.AddComponent<VolumeSetting>();
            music.group = new AudioMixerGroup { audioMixer = m_mixer };
            music.parameter = "Music";
            // With min at -40, the mixer volume printed in Main follows from the slider value and
            // this lower bound.
            music.min = -40f;
            OpenPanel(Button("Back", m_settings, 5), "Main");
            GameSettingsManager settings = m_settings.gameObject.AddComponent<GameSettingsManager>();
            // Private fields are set by name, so these strings must match the field names of
            // GameSettingsManager.
            Host.SetField(settings, "m_filePath", "settings.dat");
            Host.SetField(settings, "m_settings", new Setting[] { music });

            menu.gameObject.SetActive(true);
            return menu;
        }

        /// <summary>The popup prefab, held under Resources/Prefabs/Popup as the editor holds it.</summary>
        private static void RegisterPopup()
        {
            RectTransform popup = Host.Prefab("Popup").AddComponent<RectTransform>();
            RectTransform panel = Rect("Panel", popup, 800f, 400f);
            // The panel starts invisible and the fade takes it to alpha 1 over 0.25 s.
            panel.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            CanvasFade fade = panel.gameObject.AddComponent<CanvasFade>();
            Host.SetField(fade, "m_target", 1f);
            Host.SetField(fade, "m_duration", 0.25f);
            Popup component = popup.gameObject.AddComponent<Popup>();
            Host.SetField(component, "m_text", Rect("Text", panel, 700f, 40f).gameObject.AddComponent<Text>());
            Host.SetField(component, "m_ok", Button("OK", panel, 10));
            Host.SetField(component, "m_confirm", Button("Confirm", panel, 8));
            Host.SetField(component, "m_cancel", Button("Cancel", panel, 9));
            // A full-screen button behind the panel.
            Host.SetField(component, "m_background", Rect("Background", popup, Screen.width, Screen.height).gameObject.AddComponent<Button>());
            Host.SetField(component, "m_popupRectTransform", panel);
            Host.SetField(component, "m_animations", new AnimationBase[] { fade });
            // Registered under the same path the editor's Resources folder would give it.
            Host.Register("Prefabs/Popup", popup.gameObject);
        }

        private static RectTransform Rect(string name, Transform parent, float width, float height)
        {
            RectTransform rt = new GameObject(name).AddComponent<RectTransform>();
            rt.SetParent(parent, false);
            // Sizes are set along each axis with the current anchors, giving the requested width
            // and height.
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            return rt;
        }

        /// <summary>A button with a label showing a text of the language file.</summary>
        private static Button Button(string name, Transform parent, int text)
        {
            // Every button is 400 by 80, with its label filling it.
            RectTransform rt = Rect(name, parent, 400f, 80f);
            Label(Rect("Label", rt, 400f, 80f), text);
            rt.gameObject.AddComponent<ScalableButton>();
            return rt.gameObject.AddComponent<Button>();
        }

        private static void Label(RectTransform rt, int index)
        {
            // The index picks the text from the language file chosen in Main.
            rt.gameObject.AddComponent<MultilangText>().index = index;
        }

        private static void OpenPanel(Button button, string panel)
        {
            ActivatePanelAction action = button.gameObject.AddComponent<ActivatePanelAction>();
            action.panelName = panel;
            // The button's click runs the action, which asks for the panel named by panelName.
            button.onClick.AddListener(action.Execute);
        }
        #endregion

        #region Running
        private static void Run(float seconds)
        {
            // Seconds become whole frames at 60 per second, for example 0.25 s gives 15 frames.
            int frames = (int)Math.Round(seconds * 60f);
            Host.Frames(frames);
            m_frames += frames;
        }

        private static void Click(Transform root, string path)
        {
            Button button = Find(root, path).GetComponent<Button>();
            // The label text is printed before the click, so the log shows the language in use.
            Console.WriteLine("> click " + path + " (\"" + button.GetComponentInChildren<Text>().text + "\")");
            Host.Click(button);
        }

        private static Transform Find(Transform root, string path)
        {
            // Each segment is looked up as a direct child of the previous result.
            foreach (string name in path.Split('/'))
                root = root.FindChild(name);
            return root;
        }

        private static void Print(string what)
        {
            // The time is padded to four characters with one decimal, so 36 frames print as "[
            // 0.6s]".
            Console.WriteLine(string.Format("[{0,4:0.0}s] {1} (Main {2}, Settings {3})", m_frames / 60f, what,
                m_main.gameObject.activeSelf ? "shown" : "hidden", m_settings.gameObject.activeSelf ? "shown" : "hidden"));
        }

        private static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the build folder until the solution file is found.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "FictionEngine.slnx")))
                dir = dir.Parent;
            // If no folder up to the drive's root holds it, the current directory is used instead.
            return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
        }
        #endregion
    }
}
