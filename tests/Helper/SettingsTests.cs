/*
 * Tests settings that persist to a file, input validation that enables buttons, and
 * language-dependent text. SettingsMenu builds a menu with a slider-driven VolumeSetting on an
 * AudioMixer and a dropdown setting. It registers both with a GameSettingsManager that saves to
 * settings.dat under the persistent data path. The save test builds that menu twice around
 * Host.Reset, so the second manager can only hold the values by reading the file the first one
 * wrote. The validation tests count frames to check when buttons enable and when error messages
 * show. The text tests switch languages and compare the resolved strings.
 */
using System.IO;

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

using Helper.UI;

using Xunit;

namespace HelperTests
{
    /// <summary>H4 settings, H6 input, H7 text.</summary>
    public class SettingsTests
    {
        /// <summary>A dropdown setting, as a game declares one.</summary>
        private class QualitySetting : DropDownSetting
        {
        }

        /// <summary>The settings menu as a scene holds it: a volume slider and a quality dropdown.</summary>
        private static AudioMixer SettingsMenu(out Slider slider, out Dropdown dropdown)
        {
            GameObject menu = Build.Inactive("Settings");
            // Returned so that tests can read the mixer parameter the slider writes.
            AudioMixer mixer = new AudioMixer();
            slider = Build.Ui<Slider>("Music", menu.transform);
            VolumeSetting music = slider.gameObject.AddComponent<VolumeSetting>();
            music.group = new AudioMixerGroup { audioMixer = mixer };
            music.parameter = "Music";
            // With min at -40, a slider at 0.5 gives -20, halfway to 0, as the save test asserts.
            music.min = -40f;
            dropdown = Build.Ui<Dropdown>("Quality", menu.transform);
            dropdown.options.Add(new Dropdown.OptionData("Low"));
            dropdown.options.Add(new Dropdown.OptionData("High"));
            QualitySetting quality = dropdown.gameObject.AddComponent<QualitySetting>();
            GameSettingsManager manager = menu.AddComponent<GameSettingsManager>();
            // A file name only; the save test expects it directly under
            // Application.persistentDataPath.
            Host.SetField(manager, "m_filePath", "settings.dat");
            Host.SetField(manager, "m_settings", new Setting[] { music, quality });
            menu.SetActive(true);
            // One frame lets the manager apply any saved values before the test reads them.
            Host.Frame();
            return mixer;
        }

        [Fact]
        public void GameSettingsManagerSavesSettingsAndANewManagerLoadsThem()
        {
            Build.Fresh();
            // A temp folder keeps the saved file away from real player data.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "HelperTests-settings");
            string file = Path.Combine(Application.persistentDataPath, "settings.dat");
            // Deleting first means File.Exists below reflects only this run.
            File.Delete(file);
            Slider slider;
            Dropdown dropdown;
            AudioMixer mixer = SettingsMenu(out slider, out dropdown);
            float volume;

            // The mixer follows the slider at once; the save waits until the slider rests.
            slider.value = 0.5f;
            Assert.True(mixer.GetFloat("Music", out volume));
            Assert.Equal(-20f, volume);
            Host.Frames(30);
            // Thirty frames after the change the file is still absent, because the save waits for
            // the slider to rest.
            Assert.False(File.Exists(file));
            Host.Frames(15);
            // Forty-five frames in all are enough for the save to happen.
            Assert.True(File.Exists(file));
            // No frames run between this change and the reset, yet the next manager reads 1.
            dropdown.value = 1;

            Host.Reset();
            // A fresh menu after Host.Reset, so its values can only come from the file.
            mixer = SettingsMenu(out slider, out dropdown);
            Assert.Equal(0.5f, slider.value);
            Assert.Equal(1, dropdown.value);
            Assert.True(mixer.GetFloat("Music", out volume));
            Assert.Equal(-20f, volume);

            // Zero mutes whatever the range.
            slider.value = 0f;
            mixer.GetFloat("Music", out volume);
            // Zero gives -80, below the configured min of -40.
            Assert.Equal(-80f, volume);
        }

        [Fact]
        public void InputValidationEnablesItsButtonOnceTheTextIsValid()
        {
            Build.Fresh();
            GameObject form = Build.Inactive("Form");
            InputValidation validation = Build.Ui<InputValidation>("Name", form.transform);
            InputField field = Build.Ui<InputField>("Field", validation.transform);
            // Accepts only lowercase ASCII letters, one or more.
            validation.pattern = "^[a-z]+$";
            validation.onShowErrorMessage = new UnityEvent();
            validation.onHideErrorMessage = new UnityEvent();
            bool shown = false;
            validation.onShowErrorMessage.AddListener(() => shown = true);
            validation.onHideErrorMessage.AddListener(() => shown = false);
            InputValidationButton submit = Build.Ui<InputValidationButton>("Submit", form.transform);
            // The button depends on this validation alone; the empty fields array adds nothing.
            submit.inputs = new[] { validation };
            submit.fields = new InputField[0];
            form.SetActive(true);
            Button button = submit.GetComponent<Button>();
            Host.Frame();
            // An empty field fails the pattern, so the button starts disabled.
            Assert.False(button.interactable);

            // A bad text counts at once, but its message waits until typing pauses for a second.
            field.text = "Bob";
            Host.Frame();
            Assert.False(button.interactable);
            Assert.False(shown);
            // Sixty-five frames pass the one-second pause, and the message shows.
            Host.Frames(65);
            Assert.True(shown);

            field.text = "bob";
            Host.Frame();
            // A valid text enables the button and hides the message within one frame.
            Assert.True(button.interactable);
            Assert.False(shown);

            // Leaving the field empty is an error.
            field.text = "";
            // Setting text does not raise onEndEdit, so the test raises it by hand to act as
            // leaving the field.
            field.onEndEdit.Invoke("");
            Host.Frame();
            Assert.True(validation.error);
            Assert.False(button.interactable);
        }

        [Fact]
        public void ConfirmValueButtonWaitsForEveryTextField()
        {
            Build.Fresh();
            GameObject form = Build.Inactive("Form");
            TextField first = Build.Ui<TextField>("First", form.transform);
            InputField firstField = Build.Ui<InputField>("Field", first.transform);
            TextField last = Build.Ui<TextField>("Last", form.transform);
            InputField lastField = Build.Ui<InputField>("Field", last.transform);
            ConfirmValueButton confirm = Build.Ui<ConfirmValueButton>("Confirm", form.transform);
            // The button waits for both text fields.
            confirm.items = new Item[] { first, last };
            form.SetActive(true);
            Button button = confirm.GetComponent<Button>();
            // No frames are needed; the button is disabled as soon as the form wakes.
            Assert.False(button.interactable);

            firstField.text = "Ada";
            // A TextField's value follows its child InputField's text at once.
            Assert.Equal("Ada", first.value);
            Assert.False(button.interactable);
            lastField.text = "Lovelace";
            // The button enables only when the last empty field gets a text.
            Assert.True(button.interactable);
        }

        [Fact]
        public void MultilangTextSwitchesLanguageFromItsFiles()
        {
            Build.Fresh();
            MultilangText.ChangeLanguage("English");
            GameObject go = Build.Inactive("Play");
            MultilangText text = go.AddComponent<MultilangText>();
            // Index 3 resolves to "Play" in English.
            text.index = 3;
            go.SetActive(true);
            Assert.Equal("Play", text.text);

            MultilangText.ChangeLanguage("French");
            // Changing language updates texts that are already shown.
            Assert.Equal("Jouer", text.text);
            Assert.Equal("Voulez-vous vraiment quitter ?", HardCodedMessages.GetMessage("Quit"));
            // An unknown message type falls back to the first message.
            Assert.Equal("Une erreur est survenue. Veuillez réessayer.", HardCodedMessages.GetMessage("Nope"));

            // A missing language keeps the current one.
            MultilangText.ChangeLanguage("Klingon");
            // The text is unchanged because no language file exists for this name.
            Assert.Equal("Jouer", text.text);
        }

        [Fact]
        public void EditableTextReplacesItsPartsUntilTheLanguageChanges()
        {
            Build.Fresh();
            MultilangText.ChangeLanguage("English");
            GameObject go = Build.Inactive("Question");
            MultilangText text = go.AddComponent<MultilangText>();
            // Index 1 resolves to "Do you really want to quit?", the text whose part is replaced.
            text.index = 1;
            EditableText editable = go.AddComponent<EditableText>();
            // The part named "verb" stands for the word "quit" in the resolved text.
            editable.parts = new[] { new EditableText.EditablePart { key = "verb", target = "quit" } };
            go.SetActive(true);

            editable.UpdatePart("verb", "leave");
            editable.UpdatePart("verb", "stop");
            // The second update replaces "leave", the first update's result, so each update acts
            // on the part's current word.
            Assert.Equal("Do you really want to stop?", text.text);

            MultilangText.ChangeLanguage("English");
            editable.UpdatePart("verb", "go");
            // Reloading the language restores the original text, and the update then applies to
            // it.
            Assert.Equal("Do you really want to go?", text.text);
        }
    }
}
