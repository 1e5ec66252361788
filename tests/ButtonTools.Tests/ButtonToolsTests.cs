/*
 * Each test drives the button's extension methods on the stubbed engine, with a fresh button in
 * play mode and a click counter. Tests call the trigger component's handlers as the event system
 * would, and send FixedUpdate and Update as the engine would. Event tests check that each callback
 * gets the button's GameObject and the same event object; timing tests count ticks at the stub's
 * 0.02 s fixed step.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ButtonTools.Tests
{
    // Application.isPlaying is static: every test stays in this one class, which xunit runs one test at a time.
    public class ButtonToolsTests
    {
        private Button button;
        private int clicks;
        private int longPresses;

        /// <summary>
        /// xunit builds a new instance for each test, so every test starts with its own button and
        /// zeroed counters; isPlaying is set first because registration outside play mode attaches
        /// no trigger.
        /// </summary>
        public ButtonToolsTests()
        {
            Application.isPlaying = true;
            button = new GameObject().AddComponent<Button>();
            button.onClick(longPress => { if (longPress) longPresses++; else clicks++; });
        }

        // Registers a callback as a game script does, sends its event as the event system does, and checks what the callback got.
        private void AssertPasses<T>(T data, Action<Button, Action<GameObject, T>> register, Action<ButtonEventTrigger, T> send) where T : BaseEventData
        {
            // Both start null, so Assert.Same fails if the callback never runs.
            GameObject receivedObject = null;
            T receivedData = null;
            register(button, (go, d) => { receivedObject = go; receivedData = d; });
            // The constructor's onClick registration already attached the trigger, and register
            // adds its callback to that same component.
            send(button.GetComponent<ButtonEventTrigger>(), data);
            Assert.Same(button.gameObject, receivedObject);
            Assert.Same(data, receivedData);
        }

        /// <summary>
        /// One tick is one frame: FixedUpdate, then Update, each sent to every component on the
        /// button's GameObject, so 50 ticks make one second.
        /// </summary>
        private void Tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                button.gameObject.SendMessage("FixedUpdate");
                button.gameObject.SendMessage("Update");
            }
        }

        [Fact]
        public void PressAndRelease()
        {
            AssertPasses(new PointerEventData(), (b, c) => b.onPointDown(c), (t, d) => t.OnPointerDown(d));
            AssertPasses(new PointerEventData(), (b, c) => b.onPointUp(c), (t, d) => t.OnPointerUp(d));
        }

        [Fact]
        public void Hover()
        {
            AssertPasses(new PointerEventData(), (b, c) => b.onPointEnter(c), (t, d) => t.OnPointerEnter(d));
            AssertPasses(new PointerEventData(), (b, c) => b.onPointExit(c), (t, d) => t.OnPointerExit(d));
        }

        [Fact]
        public void DragAndDrop()
        {
            AssertPasses(new PointerEventData(), (b, c) => b.onDrag(c), (t, d) => t.OnDrag(d));
            AssertPasses(new PointerEventData(), (b, c) => b.onEndDrag(c), (t, d) => t.OnEndDrag(d));
            AssertPasses(new PointerEventData(), (b, c) => b.onDrop(c), (t, d) => t.OnDrop(d));
        }

        [Fact]
        public void Scroll()
        {
            AssertPasses(new PointerEventData(), (b, c) => b.onMouseScroll(c), (t, d) => t.OnScroll(d));
        }

        [Fact]
        public void Navigation()
        {
            AssertPasses(new AxisEventData(), (b, c) => b.onMove(c), (t, d) => t.OnMove(d));
            AssertPasses(new BaseEventData(), (b, c) => b.onUpdateSelect(c), (t, d) => t.OnUpdateSelected(d));
        }

        [Fact]
        public void HeldDownCallbacksRunOnEachFrameOnlyBetweenPressAndRelease()
        {
            int updates = 0, fixedUpdates = 0;
            button.onUpdateDown(go => { Assert.Same(button.gameObject, go); updates++; });
            button.onFixedUpdateDown(go => { Assert.Same(button.gameObject, go); fixedUpdates++; });
            ButtonEventTrigger trigger = button.GetComponent<ButtonEventTrigger>();
            // The two ticks before the press and the two after the release must count nothing, so
            // seven ticks give only the three held ones.
            Tick(2);
            trigger.OnPointerDown(new PointerEventData());
            Tick(3);
            trigger.OnPointerUp(new PointerEventData());
            Tick(2);
            Assert.Equal(3, updates);
            Assert.Equal(3, fixedUpdates);
        }

        [Fact]
        public void ReleaseWithinOneSecondIsAClick()
        {
            ButtonEventTrigger trigger = button.GetComponent<ButtonEventTrigger>();
            trigger.OnPointerDown(new PointerEventData());
            // 49 ticks are 0.98 s, just under one second, so the release is a click.
            Tick(49);
            trigger.OnPointerUp(new PointerEventData());
            Assert.Equal(1, clicks);
            Assert.Equal(0, longPresses);
        }

        [Fact]
        public void HoldingOneSecondIsOneLongPressAndTheReleaseGivesNoClick()
        {
            ButtonEventTrigger trigger = button.GetComponent<ButtonEventTrigger>();
            trigger.OnPointerDown(new PointerEventData());
            // At 50 ticks (1 s) the long press is reported while the button is still held.
            Tick(50);
            Assert.Equal(1, longPresses);
            // Fifty more ticks and the release must neither repeat the long press nor add a click.
            Tick(50);
            trigger.OnPointerUp(new PointerEventData());
            Assert.Equal(1, longPresses);
            Assert.Equal(0, clicks);
        }

        [Fact]
        public void RegistrationAttachesNothingOutsidePlayModeButDoesOnAButtonNotYetInteractable()
        {
            Button idle = new GameObject().AddComponent<Button>();
            // Set after AddComponent, so only the registration runs outside play mode.
            Application.isPlaying = false;
            idle.onPointDown((go, data) => { });
            Assert.Null(idle.GetComponent<ButtonEventTrigger>());

            Application.isPlaying = true;
            // Registering while not interactable still attaches the trigger, and once interactable
            // again a press and release count as a click.
            idle.interactable = false;
            bool clicked = false;
            idle.onClick(longPress => clicked = true);
            idle.interactable = true;
            idle.GetComponent<ButtonEventTrigger>().OnPointerDown(new PointerEventData());
            idle.GetComponent<ButtonEventTrigger>().OnPointerUp(new PointerEventData());
            Assert.True(clicked);
        }

        [Fact]
        public void EveryRegistrationOnAButtonSharesItsOneTrigger()
        {
            // onClick came from the constructor and onPointUp from here; both must be set on the
            // one trigger GetComponent returns.
            button.onPointUp((go, data) => { });
            ButtonEventTrigger trigger = button.GetComponent<ButtonEventTrigger>();
            Assert.NotNull(trigger.onClick);
            Assert.NotNull(trigger.onPointUp);
        }
    }
}
