// Stand-in for NGUI: UIRect and its kinds, the widgets and panels that hold a transparency.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public Color color = Color.white;

    public bool hasBoxCollider { get { return GetComponent<Collider>() != null; } }

    public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UIPanel : UIRect { }
