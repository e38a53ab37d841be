// Stand-in for NGUI's widgets: a label holds its text, a sprite its name and fill, a button its
// enabled state and the callbacks of its click, a progress bar or slider its value (a change calls
// onChange).
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIButtonColor : UIWidget
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state { get; private set; }

    public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A tap on the button: an enabled button calls its onClick. As NGUI sends the tap to
    /// the whole object, a toggle on it switches too (one of a group is chosen).</summary>
    public void OnClick()
    {
        if (!isEnabled) return;
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) toggle.Set(toggle.group != 0 || !toggle.value);
        EventDelegate.Execute(onClick);
    }
}

public class UIProgressBar : UIWidget
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set
        {
            value = Mathf.Clamp01(value);
            if (_value == value) return;
            _value = value;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UISlider : UIProgressBar { }

/// <summary>An atlas of sprites: art, so a blank placeholder.</summary>
public class UIAtlas : Object { }

/// <summary>Lays its children out in a column, one cell apart.</summary>
public class UIGrid : UIWidget
{
    public float cellHeight = 100f;

    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
        return children;
    }

    public void AddChild(Transform child) { child.SetParent(transform, false); }

    public void Reposition()
    {
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(0f, -i * cellHeight, 0f);
    }
}

/// <summary>Plays the tweens of its object: here it does nothing.</summary>
public class UIPlayTween : MonoBehaviour
{
    public bool resetOnPlay;

    public void Play(bool forward) { }
}

/// <summary>A scrolling area: it only knows whether it scrolls.</summary>
public class UIScrollView : UIWidget { }

/// <summary>Lets a drag on its object scroll a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour { }

/// <summary>A drop-down list of texts; choosing one calls onChange with UIPopupList.current set.</summary>
public class UIPopupList : UIWidget
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string _value;

    public string value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

/// <summary>NGUI's input: who listens when an object is pressed or released (the host presses no object).</summary>
public static class UICamera
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public static BoolDelegate onPress;
}
