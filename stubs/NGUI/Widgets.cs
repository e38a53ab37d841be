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
