// Plays the engine's part for the add-on: enters play mode, makes a button, sends it the event system's events and ticks its frames.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Registration attaches nothing outside play mode, so without this the button would get no
// ButtonEventTrigger and the GetComponent call below would give null.
Application.isPlaying = true;
Button button = new GameObject().AddComponent<Button>();

// A game script registers its callbacks.
button.onPointDown(Print("onPointDown"));
button.onPointUp(Print("onPointUp"));
button.onPointEnter(Print("onPointEnter"));
button.onPointExit(Print("onPointExit"));
button.onMove(Print("onMove"));
button.onDrag(Print("onDrag"));
button.onEndDrag(Print("onEndDrag"));
button.onDrop(Print("onDrop"));
button.onMouseScroll(Print("onMouseScroll"));
button.onUpdateSelect(Print("onUpdateSelect"));
int updates = 0, fixedUpdates = 0;
button.onUpdateDown(go => updates++);
button.onFixedUpdateDown(go => fixedUpdates++);
button.onClick(longPress => Console.WriteLine("  onClick(" + longPress + "): " + (longPress ? "long press" : "click")));

// The event system sends the button's trigger its events.
ButtonEventTrigger trigger = button.GetComponent<ButtonEventTrigger>();
Console.WriteLine("Hover, navigation, drag and drop, scroll:");
trigger.OnPointerEnter(new PointerEventData());
trigger.OnMove(new AxisEventData());
trigger.OnUpdateSelected(new BaseEventData());
trigger.OnDrag(new PointerEventData());
trigger.OnEndDrag(new PointerEventData());
trigger.OnDrop(new PointerEventData());
trigger.OnScroll(new PointerEventData());
trigger.OnPointerExit(new PointerEventData());
// Ten steps of 0.02 s are 0.2 s, under one second, so this gives a click.
Press(10);
// Fifty steps of 0.02 s make one second, so this gives a long press and no click on release.
Press(50);

Action<GameObject, BaseEventData> Print(string name)
{
    // The callback gets the button's own GameObject, so this prints True.
    return (go, data) => Console.WriteLine("  " + name + ": " + data.GetType().Name + ", the button's GameObject: " + (go == button.gameObject));
}

// Presses the button, ticks frames while it is held, then releases it and ticks one more frame.
void Press(int fixedSteps)
{
    Console.WriteLine("Press held for " + fixedSteps + " fixed steps (" + (fixedSteps * Time.fixedDeltaTime).ToString("0.##") + " s):");
    // Counters start at zero for each press, so each line reports only that press.
    updates = fixedUpdates = 0;
    trigger.OnPointerDown(new PointerEventData());
    for (int i = 0; i < fixedSteps; i++)
    {
        button.gameObject.SendMessage("FixedUpdate");
        button.gameObject.SendMessage("Update");
    }
    trigger.OnPointerUp(new PointerEventData());
    // This frame comes after the release, so it adds no held-down calls: both counts equal
    // fixedSteps.
    button.gameObject.SendMessage("FixedUpdate");
    button.gameObject.SendMessage("Update");
    Console.WriteLine("  held down: onUpdateDown " + updates + " times, onFixedUpdateDown " + fixedUpdates + " times");
}
