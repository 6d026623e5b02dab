/*
 * Drives the Helper animations by stepping frames through Host. It checks progress part way and
 * end values, callbacks on completion, rewinding, start delays, transitions between two animations
 * and looping. Each animation is configured from name-value pairs built by Build.Args, passed to
 * Initialize or AnimationBase.Create before it plays.
 */
using UnityEngine;
using UnityEngine.UI;

using Helper.Animation;

using Xunit;

namespace HelperTests
{
    /// <summary>H1: animations played frame by frame.</summary>
    public class AnimationTests
    {
        [Fact]
        public void CanvasFadePlaysToItsTargetCallsBackAndRewinds()
        {
            Build.Fresh();
            CanvasFade fade = new GameObject("Overlay").AddComponent<CanvasFade>();
            CanvasGroup group = fade.GetComponent<CanvasGroup>();
            group.alpha = 0f;
            // Alpha starts at 0, so the fade runs from 0 to 1 over half a second.
            fade.Initialize(Build.Args("Duration", 0.5f, "Target", 1f));
            int calls = 0;

            fade.Play(() => calls++);
            // After 15 frames the fade is part way and the callback hasn't run; 20 more finish it
            // and call back exactly once.
            Host.Frames(15);
            Assert.InRange(group.alpha, 0.4f, 0.6f);
            Assert.Equal(0, calls);
            Host.Frames(20);
            Assert.Equal(1f, group.alpha);
            Assert.Equal(1, calls);

            // Rewind plays back to the starting alpha of 0 and runs its own callback, bringing the
            // count to 2.
            fade.Rewind(() => calls++);
            Host.Frames(35);
            Assert.Equal(0f, group.alpha);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void EachAnimationReachesItsEndValue()
        {
            Build.Fresh();
            RectTransform parent = Build.Rect("Screen", null, 800f, 600f);
            RectTransform mover = Build.Rect("Mover", parent, 200f, 50f);
            RectTransform leaver = Build.Rect("Leaver", parent, 200f, 50f);
            RectTransform circler = Build.Rect("Circler", parent);
            Image image = Build.Ui<Image>("Image", parent);
            AudioSource source = new GameObject("Music").AddComponent<AudioSource>();
            source.volume = 1f;
            CircleMotionUI circle = circler.gameObject.AddComponent<CircleMotionUI>();
            // m_radius and m_target are private, so Host.SetField writes them before the
            // components are initialized.
            Host.SetField(circle, "m_radius", 10f);
            VolumeFade volume = source.gameObject.AddComponent<VolumeFade>();
            Host.SetField(volume, "m_target", 0.25f);

            // Every animation but the circle lasts 0.2 s and has ended within the 15 frames; the 1
            // s circle is still running.
            AnimationBase.Create<MoveToUI>(mover.gameObject, Build.Args("Duration", 0.2f, "Target", new Vector2(30f, -40f)));
            // ExitToRightUI takes no target; its end position comes from the rect and its parent.
            AnimationBase.Create<ExitToRightUI>(leaver.gameObject, Build.Args("Duration", 0.2f));
            AnimationBase.Create<Fade>(image.gameObject, Build.Args("Duration", 0.2f, "Target", 0.5f));
            AnimationBase.Create<Scale>(parent.gameObject, Build.Args("Duration", 0.2f, "Target", new Vector3(2f, 2f, 1f)));
            volume.Initialize(Build.Args("Duration", 0.2f));
            volume.Play();
            circle.Initialize(Build.Args("Duration", 1f));
            circle.Play();
            Host.Frames(15);

            Assert.Equal(new Vector2(30f, -40f), mover.anchoredPosition);
            Assert.Equal(new Vector2(900f, 0f), leaver.anchoredPosition);
            Assert.Equal(0.5f, image.color.a);
            Assert.Equal(new Vector3(2f, 2f, 1f), parent.localScale);
            Assert.Equal(0.25f, source.volume);
            // A quarter turn from the right lands on top.
            Assert.Equal(0f, circler.anchoredPosition.x, 3);
            Assert.Equal(10f, circler.anchoredPosition.y, 3);
            // Created with destroyOnComplete, the component leaves once done.
            Assert.Null(mover.GetComponent<MoveToUI>());
        }

        [Fact]
        public void DelayLoopAndTransitionTimeThePlays()
        {
            Build.Fresh();
            CanvasGroup a = new GameObject("A").AddComponent<CanvasGroup>();
            CanvasGroup b = new GameObject("B").AddComponent<CanvasGroup>();
            a.alpha = b.alpha = 0f;
            CanvasFade fadeA = a.gameObject.AddComponent<CanvasFade>();
            CanvasFade fadeB = b.gameObject.AddComponent<CanvasFade>();
            fadeA.Initialize(Build.Args("Duration", 0.25f, "Target", 1f, "Delay", 0.5f));
            fadeB.Initialize(Build.Args("Duration", 0.25f, "Target", 1f));

            // The delay holds the progress at the start.
            fadeA.Play();
            // The first 25 frames stay inside A's half-second delay; 25 more cover the delay plus
            // its 0.25 s run.
            Host.Frames(25);
            Assert.Equal(0f, a.alpha);
            Host.Frames(25);
            Assert.Equal(1f, a.alpha);

            // Transition: A rewinds (after its delay), the callback runs, then B plays.
            bool between = false;
            // 70 frames give A's delay, its rewind and B's play time to end; the callback checks
            // that B hasn't started yet when it runs.
            AnimationBase.Transition(fadeA, fadeB, () => between = b.alpha == 0f);
            Host.Frames(70);
            Assert.True(between);
            Assert.Equal(0f, a.alpha);
            Assert.Equal(1f, b.alpha);

            // A loop restarts from zero after its loop delay and calls back each time.
            int loops = 0;
            // B had already played to its end, so its alpha and state are reset before the loop
            // starts.
            fadeB.Initialize(Build.Args("Type", AnimationBase.Type.Loop, "Loop Delay", 0.25f));
            b.alpha = 0f;
            fadeB.ResetAll();
            fadeB.Play(() => loops++);
            // After 20 frames one pass has ended and called back, and alpha is back at 0 while the
            // loop delay runs; 30 more frames complete the second pass.
            Host.Frames(20);
            Assert.Equal(1, loops);
            Assert.Equal(0f, b.alpha);
            Host.Frames(30);
            Assert.Equal(2, loops);
        }
    }
}
