/*
 * Exercises the Helper application layer by stepping a Host-driven world: scene loads behind
 * PlaneFader fades, quitting and temporary files, the ObjectsPooler, binary saves through
 * DataManager, the Social wrapper, button visuals and actions. The nested classes give the pooler
 * a component that counts its hand-outs, give Social a concrete platform, and expose
 * NetworkAction's callback so a test can answer a request. Many tests build objects inactive, set
 * their fields, then activate them, so the components see their settings when they wake.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Custom.Serialization;
using Helper.Serialization;
using Helper.UI;
using Helper.Utilities;

using Xunit;

namespace HelperTests
{
    /// <summary>H8 application, H9 pooling, H10 serialization, H11 social, H12 button visuals.</summary>
    public class AppTests
    {
        /// <summary>A pooled object counting the pool's hand-outs.</summary>
        private class Bullet : MonoBehaviour
        {
            /// <summary>
            /// How often the pooler has handed this instance out; read after the first hand-out and
            /// after reuse.
            /// </summary>
            public int handedOut;

            /// <summary>
            /// Runs on each hand-out, as the counts of 1 and then 2 in the test show.
            /// </summary>
            private void OnPoolEnable()
            {
                handedOut++;
            }
        }

        /// <summary>A platform as a game declares one.</summary>
        private class TestPlatform : Helper.Social.Social
        {
        }

        /// <summary>An action whose request answers through the library's callback.</summary>
        private class SignInAction : NetworkAction
        {
            /// <summary>
            /// Passes an answer to the protected Callback, so the test can drive the error path
            /// without a server.
            /// </summary>
            public void Answer(string error, object response)
            {
                Callback(error, response);
            }
        }

        [Fact]
        public void LoadSceneActionFadesToTheSceneAndBack()
        {
            Build.Fresh();
            // Each registered scene builds a marker object, so Find shows which scene is loaded.
            Host.RegisterScene("Menu", () => new GameObject("Menu UI"));
            Host.RegisterScene("Game", () => new GameObject("Game UI"));
            SceneManager.LoadScene("Menu");
            LoadSceneAction play = new GameObject("Play").AddComponent<LoadSceneAction>();
            // m_name is private and picks the scene to load.
            Host.SetField(play, "m_name", "Game");

            // Twenty frames in, the screen is partly black and Menu is still active; the switch
            // waits until the fade has covered the screen.
            play.Execute();
            Host.Frames(20);
            Image black = PlaneFader.instance.GetComponentInChildren<Image>();
            Assert.InRange(black.color.a, 0.1f, 0.99f);
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            // By 35 frames Game is active and Menu's objects are gone.
            Host.Frames(15);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("Menu UI"));
            Assert.NotNull(GameObject.Find("Game UI"));
            // After the fade out, the black plane is hidden and ApplicationManager is disabled.
            Host.Frames(35);
            Assert.False(black.gameObject.activeSelf);
            Assert.False(ApplicationManager.instance.enabled);
        }

        [Fact]
        public void ReloadGoesThroughTheLoadingSceneWhenThereIsOne()
        {
            Build.Fresh();
            string built = "";
            // Each build appends the scene name, so the string records the order in which scenes
            // were built.
            Host.RegisterScene("Game", () => built += "Game ");
            Host.RegisterScene("Loading", () => built += "Loading ");
            SceneManager.LoadScene("Game");

            // Reloading Game builds Game, Loading, Game: the registered Loading scene is shown
            // between the two.
            new GameObject("Retry").AddComponent<ReloadCurrentSceneAction>().Execute();
            Host.Frames(70);
            Assert.Equal("Game Loading Game ", built);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            // The fade plane is hidden again once the reload ends.
            Assert.False(PlaneFader.instance.GetComponentInChildren<Image>(true).gameObject.activeSelf);
        }

        [Fact]
        public void EscapeQuitsAndTheTemporaryFolderAndFilesGo()
        {
            Build.Fresh();
            // persistentDataPath points at a temporary folder, so the deletes touch only test
            // files.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "HelperTests-app");
            string tmp = TemporaryFolder.instance.path;
            File.WriteAllText(tmp + "part.dat", "x");
            string save = Path.Combine(Application.persistentDataPath, "save.dat");
            File.WriteAllText(save, "x");
            DeleteFileAction delete = new GameObject("Delete").AddComponent<DeleteFileAction>();
            // With persistentDataPath true, fileName is looked up under
            // Application.persistentDataPath.
            delete.persistentDataPath = true;
            delete.fileName = "save.dat";
            delete.Execute();
            Assert.False(File.Exists(save));

            // The button is built inactive so onClick is set before the component wakes.
            GameObject go = Build.Inactive("Back");
            EscapeButton escape = go.AddComponent<EscapeButton>();
            escape.onClick = new UnityEvent();
            escape.onClick.AddListener(go.AddComponent<QuitApplicationAction>().Execute);
            go.SetActive(true);
            // A frame without Escape must not quit. The key-up on the next frame clicks the
            // button, which requests the quit, and the temporary folder is gone afterwards.
            Host.Frame();
            Assert.False(Host.quitRequested);
            Host.KeyUp(KeyCode.Escape);
            Host.Frame();
            Assert.True(Host.quitRequested);
            Assert.False(Directory.Exists(tmp));
        }

        [Fact]
        public void ObjectsPoolerHandsOutAndTakesBackPooledObjects()
        {
            Build.Fresh();
            GameObject prefab = Host.Prefab("Bullet");
            // Bullet on the prefab lets each copy count its own hand-outs.
            prefab.AddComponent<Bullet>();
            GameObject go = Build.Inactive("Pooler");
            ObjectsPooler pooler = go.AddComponent<ObjectsPooler>();
            GameObject shell = Host.Prefab("Shell");
            // m_pools is private: Bullet gets two instances up front and Shell none.
            Host.SetField(pooler, "m_pools", new[] { new ObjectsPooler.Pool { prefab = prefab, instances = 2 }, new ObjectsPooler.Pool { prefab = shell, instances = 0 } });
            // Activation makes the pooler the singleton and creates the two Bullets as its
            // children.
            go.SetActive(true);
            Assert.Same(pooler, ObjectsPooler.instance);
            Assert.Equal(2, go.transform.childCount);

            // A hand-out is active, taken off the pooler's transform and sent OnPoolEnable.
            GameObject a = pooler.Instantiate("Bullet");
            GameObject b = pooler.Instantiate("Bullet");
            Assert.True(a.activeSelf);
            Assert.Null(a.transform.parent);
            Assert.Equal(1, a.GetComponent<Bullet>().handedOut);

            // An empty pool grows by another wave.
            GameObject c = pooler.Instantiate("Bullet");
            // a and b emptied the pool, so c triggered a new wave of two, and one of them stays
            // behind as a child.
            Assert.Equal(1, go.transform.childCount);
            // Destroy takes a back, inactive and parented under the pooler again. It is handed out
            // next, ahead of the spare from the wave, and counts a second hand-out.
            pooler.Destroy(a);
            Assert.False(a.activeSelf);
            Assert.Same(go.transform, a.transform.parent);
            Assert.Same(a, pooler.Instantiate("Bullet"));
            Assert.Equal(2, a.GetComponent<Bullet>().handedOut);
            // There is no pool for Rocket, so the pooler returns null.
            Assert.Null(pooler.Instantiate("Rocket"));
            // A pool of no instances grows by one.
            Assert.NotNull(pooler.Instantiate("Shell"));
        }

        [Fact]
        public void DataManagerRoundTripsAContainerOfSerializableValues()
        {
            Build.Fresh();
            string path = Path.Combine(Application.persistentDataPath, "container.dat");
            Color color = new Color(1f, 0.5f, 0.25f, 0.75f);
            AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 2f, 4f);
            object[] values = { new SerializableColor { color = color }, new SerializableAnimationCurve { curve = curve } };

            // Saves to a file, then loads it back both from the path and from its raw bytes; a
            // missing path yields null instead of throwing.
            DataManager.SaveBinaryData(path, new ObjectsContainer(values));
            ObjectsContainer fromFile, fromBytes, missing;
            DataManager.LoadBinaryData(path, out fromFile);
            DataManager.LoadBinaryData(File.ReadAllBytes(path), out fromBytes);
            DataManager.LoadBinaryData(path + ".none", out missing);

            // Both loads must give back the exact color and a curve that matches at 0.5 and keeps
            // its end key of 4 at time 2.
            foreach (ObjectsContainer loaded in new[] { fromFile, fromBytes })
            {
                Assert.Equal(color, ((SerializableColor)loaded.values[0]).color);
                AnimationCurve back = ((SerializableAnimationCurve)loaded.values[1]).curve;
                Assert.Equal(curve.Evaluate(0.5f), back.Evaluate(0.5f));
                Assert.Equal(4f, back.Evaluate(2f));
            }
            Assert.Null(missing);

            // A file holding a type that no save holds is refused.
            DataManager.SaveBinaryData(path, new System.Text.StringBuilder("x"));
            System.Text.StringBuilder other;
            // Loading the saved StringBuilder throws SerializationException instead of returning
            // it.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => DataManager.LoadBinaryData(path, out other));
        }

        [Fact]
        public void SocialSignsInThenShowsAchievementsAndReportsProgress()
        {
            Build.Fresh();
            Helper.Social.Social.Achievement first = new Helper.Social.Social.Achievement { name = "First" };
            first.ids["TestPlatform"] = "first.id";
            using (MemoryStream stream = new MemoryStream())
            {
                // The achievement list is registered as an ObjectsContainer serialized with
                // BinaryFormatter under Data/achievements, with its id stored under the key
                // TestPlatform, the name of the platform class.
                new BinaryFormatter().Serialize(stream, new ObjectsContainer(new object[] { first }));
                Host.Register("Data/achievements", stream.ToArray());
            }
            Host.socialSignIn = false;
            TestPlatform social = new GameObject("Social").AddComponent<TestPlatform>();
            // Stays -1 until LoadAchievements calls back, so a missing report fails the check.
            double progress = -1;

            // Refused sign-in: no screen, nothing reported.
            social.ShowAchievements();
            social.CompleteAchievement("First", 100);
            Assert.Equal(0, Host.achievementsShown);

            // Once sign-in succeeds, the screen shows.
            Host.socialSignIn = true;
            social.ShowAchievements();
            Assert.Equal(1, Host.achievementsShown);
            // Reported under this platform's id for the achievement, half done then complete.
            social.CompleteAchievement("First", 50);
            social.CompleteAchievement("First", 100);
            // Progress is looked up by the platform id first.id, not by the name First; after the
            // reports of 50 and 100, the 100 is what remains.
            UnityEngine.Social.LoadAchievements(list => progress = list.Single(a => a.id == "first.id").percentCompleted);
            Assert.Equal(100, progress);
        }

        [Fact]
        public void ScalableButtonShrinksWhilePressedAndTextFollowsThePointer()
        {
            Build.Fresh();
            Button button = Build.Ui<Button>("Play", null);
            Text label = Build.Ui<Text>("Label", button.transform);
            GameObject go = button.gameObject;
            // Deactivated before the visual components are added, so their colors are set before
            // they first apply.
            go.SetActive(false);
            ScalableButton scalable = go.AddComponent<ScalableButton>();
            TextColorTransitionButton colors = go.AddComponent<TextColorTransitionButton>();
            colors.normal = new Color(1f, 1f, 1f, 1f);
            colors.highlighted = new Color(0f, 1f, 0f, 1f);
            colors.pressed = new Color(1f, 0f, 0f, 1f);
            go.SetActive(true);
            PointerEventData pointer = new PointerEventData();
            // On activation the label takes the normal color.
            Assert.Equal(new Color(1f, 1f, 1f, 1f), label.color);

            colors.OnPointerEnter(pointer);
            Assert.Equal(new Color(0f, 1f, 0f, 1f), label.color);
            scalable.OnPointerDown(pointer);
            colors.OnPointerDown(pointer);
            // Ten frames let the press shrink the button to 0.9 in x and y, while z stays at 1.
            Host.Frames(10);
            Assert.Equal(new Vector3(0.9f, 0.9f, 1f), go.transform.localScale);
            Assert.Equal(new Color(1f, 0f, 0f, 1f), label.color);

            // Leaving while pressed grows back and shows normal; coming back shows pressed.
            scalable.OnPointerExit(pointer);
            colors.OnPointerExit(pointer);
            Host.Frames(10);
            Assert.Equal(Vector3.one, go.transform.localScale);
            Assert.Equal(new Color(1f, 1f, 1f, 1f), label.color);
            colors.OnPointerEnter(pointer);
            Assert.Equal(new Color(1f, 0f, 0f, 1f), label.color);
            // Releasing with the pointer inside shows highlighted, not normal.
            colors.OnPointerUp(pointer);
            Assert.Equal(new Color(0f, 1f, 0f, 1f), label.color);
        }

        [Fact]
        public void NetworkActionAndOnOffEventCallBack()
        {
            Build.Fresh();
            GameObject go = Build.Inactive("Sign In");
            Button button = go.AddComponent<Button>();
            SignInAction action = go.AddComponent<SignInAction>();
            // The events are created here, before the object is activated.
            action.onError = new NetworkAction.ServerError();
            action.onResponse = new NetworkAction.ServerResponse();
            string error = null;
            action.onError.AddListener(e => error = e);
            go.SetActive(true);

            // While the request waits, the button is not interactable; the error answer reaches
            // onError and makes it interactable again.
            action.Execute();
            Assert.False(button.interactable);
            action.Answer("timeout", "ignored");
            Assert.Equal("timeout", error);
            Assert.True(button.interactable);

            // The first Execute fires onOff and the second onOn, so each call flips the state.
            OnOffEvent sound = new GameObject("Sound").AddComponent<OnOffEvent>();
            sound.onExecute = new OnOffEvent.BoolEvent();
            sound.onOn = new UnityEvent();
            sound.onOff = new UnityEvent();
            string said = null;
            sound.onOff.AddListener(() => said = "off");
            sound.onOn.AddListener(() => said = "on");
            sound.Execute();
            Assert.Equal("off", said);
            sound.Execute();
            Assert.Equal("on", said);
        }
    }
}
