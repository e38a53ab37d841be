// Stand-in for NGUI: UIToggle, a check box or, with a group, one of a set of radio buttons. A
// change of value calls onChange with UIToggle.current set to the toggle.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidget
{
    public static UIToggle current;
    private static readonly List<UIToggle> all = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool _value;

    public bool value
    {
        get { return _value; }
        set { Set(value); }
    }

    void Awake() { all.Add(this); }

    private bool started;

    /// <summary>Takes the starting state once, without calling onChange.</summary>
    public void Start()
    {
        if (started) return;
        started = true;
        _value = startsActive;
    }
    void OnDestroy() { all.Remove(this); }

    public void Set(bool state) { Set(state, true); }

    public void Set(bool state, bool notify)
    {
        // Set before Start also sets the state Start takes.
        if (!started) startsActive = state;
        if (_value == state) return;
        if (state && group != 0)
            foreach (UIToggle other in all.ToArray())
                if (other != this && other.group == group && other._value) other.Set(false, notify);
        _value = state;
        if (!notify) return;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
