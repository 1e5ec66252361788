/*
 * Extension methods on Unity's Button attach a ButtonEventTrigger to the button, adding one the
 * first time, and store one callback per event in its public delegate fields. ButtonEventTrigger
 * receives EventSystem calls and forwards each one with the button's GameObject. A pointer press
 * sets flags that make Update and FixedUpdate run per-frame callbacks while the pointer is held,
 * and it starts a fixed-step counter. Releasing before about one second gives onClick(false);
 * holding past it gives onClick(true) once, when onClick is set, and no call on release. Outside
 * Play mode the registration calls do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Each method reuses or adds the trigger and then assigns one field with '=', so a second
    /// registration for the same event replaces the first, and passing null clears it.
    /// </summary>
    public static class ButtonTools
    {
        public static void onPointDown(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            // In edit mode no component is added and the callback is dropped, so registration has
            // to run again once playing.
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                // Reusing an existing trigger puts all registrations for a button on one
                // component, where they share its press state.
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onPointDown = callback;
            }
        }

        public static void onPointUp(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onPointUp = callback;
            }
        }

        public static void onPointEnter(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onPointEnter = callback;
            }
        }

        public static void onPointExit(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onPointExit = callback;
            }
        }

        public static void onMove(this Button btn, Action<GameObject, AxisEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onMove = callback;
            }
        }

        public static void onDrag(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onDrag = callback;
            }
        }

        public static void onEndDrag(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onEndDrag = callback;
            }
        }

        public static void onUpdateSelect(this Button btn, Action<GameObject, BaseEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onUpdateSelect = callback;
            }
        }

        /// <summary>
        /// The callback runs once per rendered frame for as long as the pointer is held.
        /// </summary>
        public static void onUpdateDown(this Button btn, Action<GameObject> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onUpdateDown = callback;
            }
        }

        /// <summary>
        /// The callback runs once per physics step, not per frame, while the pointer is held.
        /// </summary>
        public static void onFixedUpdateDown(this Button btn, Action<GameObject> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onFixedUpdateDown = callback;
            }
        }

        public static void onDrop(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onDrop = callback;
            }
        }

        public static void onMouseScroll(this Button btn, Action<GameObject, PointerEventData> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onMouseScroll = callback;
            }
        }

        /// <summary>
        /// The callback gets false for a press released before about one second, and true once when
        /// the hold reaches it.
        /// </summary>
        public static void onClick(this Button btn, Action<bool> callback)
        {
            if (Application.isPlaying)
            {
                ButtonEventTrigger eventTrigger = btn.GetComponent<ButtonEventTrigger>();
                if (eventTrigger == null)
                    eventTrigger = btn.gameObject.AddComponent<ButtonEventTrigger>();
                eventTrigger.onClick = callback;
            }
        }
    }

    /// <summary>
    /// Every interface method forwards its event to the matching delegate if one is set. Press and
    /// release also drive the held-state flags that Update and FixedUpdate read.
    /// </summary>
    public class ButtonEventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IMoveHandler, IDragHandler, IEndDragHandler, IUpdateSelectedHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler, IScrollHandler
    {
        /// <summary>
        /// This flag and the one below are true from pointer down to pointer up.
        /// </summary>
        private bool updateDown;
        private bool fixedUpdateDown;
        // touch beat
        private bool allowTouchDelay;
        /// <summary>
        /// Counts FixedUpdate steps since the last press; elapsed time is the count times
        /// Time.fixedDeltaTime.
        /// </summary>
        private int touchDelayTimer;
        public Action<GameObject, PointerEventData> onPointDown;
        public Action<GameObject, PointerEventData> onPointUp;
        public Action<GameObject, PointerEventData> onPointEnter;
        public Action<GameObject, PointerEventData> onPointExit;
        public Action<GameObject, AxisEventData> onMove;
        public Action<GameObject, PointerEventData> onDrag;
        public Action<GameObject, PointerEventData> onEndDrag;
        public Action<GameObject, BaseEventData> onUpdateSelect;
        public Action<GameObject> onUpdateDown;
        public Action<GameObject> onFixedUpdateDown;
        public Action<GameObject, PointerEventData> onDrop;
        public Action<GameObject, PointerEventData> onMouseScroll;
        /// <summary>
        /// A bool delegate, not Unity's Button.onClick event, so assigning it does not affect
        /// listeners on the Button itself.
        /// </summary>
        public Action<bool> onClick;


        #region IMoveHandler interface
        /// <summary>
        /// Every forwarder passes this component's gameObject, the button, as the first argument,
        /// and does nothing when its delegate is null.
        /// </summary>
        public void OnMove(AxisEventData eventData)
        {
            if (onMove != null)
                onMove(gameObject, eventData);
        }
        #endregion

        #region IPointerEnterHandler interface
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onPointEnter != null)
                onPointEnter(gameObject, eventData);
        }
        #endregion

        #region IPointerExitHandler interface
        public void OnPointerExit(PointerEventData eventData)
        {
            if (onPointExit != null)
                onPointExit(gameObject, eventData);
        }
        #endregion

        #region IDragHandler interface
        /// <summary>
        /// Because this component handles drag events, the EventSystem delivers drags that start on
        /// the button here rather than to a parent that also handles drags, such as a ScrollRect.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
                onDrag(gameObject, eventData);
        }
        #endregion

        #region IEndDragHandler interface
        public void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null)
                onEndDrag(gameObject, eventData);
        }
        #endregion

        #region IUpdateSelectedHandler interface
        public void OnUpdateSelected(BaseEventData eventData)
        {
            if (onUpdateSelect != null)
                onUpdateSelect(gameObject, eventData);
        }
        #endregion

        #region IPointerDownHandler interface
        /// <summary>
        /// The user callback runs before the flags are set. Resetting the counter to 0 makes each
        /// new press time its hold from zero.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPointDown != null)
                onPointDown(gameObject, eventData);

            updateDown = true;
            fixedUpdateDown = true;
            allowTouchDelay = true;
            touchDelayTimer = 0;
        }
        #endregion

        #region IPointerUpHandler interface
        /// <summary>
        /// onPointUp runs even after a long press has already fired.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (onPointUp != null)
                onPointUp(gameObject, eventData);

            // allowTouchDelay is still true only if the long-press branch in FixedUpdate has not
            // fired yet. So a release at 0.4 s gives onClick(false), and a release at 1.5 s gives
            // nothing more.
            if (onClick!=null)
            if (allowTouchDelay)
                onClick(false);

            // Clearing the flags stops the per-frame callbacks and the hold timer until the next
            // press.
            updateDown = false;
            fixedUpdateDown = false;
            allowTouchDelay = false;
            touchDelayTimer = 0;
        }
        #endregion

        #region IDropHandler interface
        /// <summary>
        /// The EventSystem calls this when a drag ends with the pointer over this button.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (onDrop != null)
                onDrop(gameObject, eventData);
        }
        #endregion

        #region IScrollHandler interface
        /// <summary>
        /// The EventSystem calls this for scroll-wheel input while the pointer is over the button.
        /// </summary>
        public void OnScroll(PointerEventData eventData)
        {
            if (onMouseScroll != null)
                onMouseScroll(gameObject, eventData);
        }
        #endregion

        void Update()
        {
            // Driven only by the flag, so the callback keeps running every frame until OnPointerUp
            // arrives.
            if (updateDown == true)
            {
                if (onUpdateDown != null)
                    onUpdateDown(gameObject);
            }
        }

        /// <summary>
        /// Both the held callback and the hold timer run here, so hold length is measured in
        /// physics steps.
        /// </summary>
        void FixedUpdate()
        {
            if (fixedUpdateDown == true)
            {
                if (onFixedUpdateDown != null)
                    onFixedUpdateDown(gameObject);
            }

            //--------- touch beat
            if (allowTouchDelay == true)
            {
                // The counter only advances while a press is pending and the long press has not
                // fired.
                touchDelayTimer++;
                // With fixedDeltaTime 0.25 this is true on the fourth step (4 × 0.25 = 1.0). With
                // 0.02 it takes about 50 steps. A change to fixedDeltaTime mid-press rescales time
                // already counted.
                if (touchDelayTimer * Time.fixedDeltaTime >= 1f)
                {
                    // If onClick is null the flag stays true and counting continues. An onClick
                    // assigned later during the same hold fires on the next step.
                    if(onClick!=null)
                    {
                       // Clearing the flag before the call makes the long press fire only once per
                       // press, and makes OnPointerUp skip onClick(false).
                       allowTouchDelay = false;
                       onClick(true);
                    }

                }
            }
        }
    }
}
