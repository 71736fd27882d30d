/*
 * Stand-in for the NGUI widget kit. Widgets keep their state and draw nothing: a label its text
 * and colour, a sprite its name and fill, a slider and a toggle their value (a toggle's change
 * runs its onChange delegates), an input its text. A button, a toggle and an event trigger run
 * their onClick delegates when they get the OnClick message that a touch would send; a disabled
 * button ignores it. UIGrid.Reposition lays its active children out in order, UIRoot.Broadcast
 * sends a message to everything under the active roots, and the tweens reach their target over
 * their duration.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unlike NGUI, the tweens here have no onFinished callbacks and no loop or ping-pong styles, so
/// each one runs once and stops, and a toggle has no group, so turning one toggle on leaves the
/// others as they are.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();
    Callback m_callback;

    public EventDelegate(Callback call) { m_callback = call; }
    public void Execute() { if (m_callback != null) m_callback(); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToList()) del.Execute();
    }
}

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
    /// <summary>
    /// This does nothing in this stub. NGUI's Invalidate marks the rect as changed, and its child
    /// rects too when includeChildren is true.
    /// </summary>
    public void Invalidate(bool includeChildren) { }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
}

public class UIPanel : UIRect
{
}

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButton : UIWidgetContainer
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIEventTrigger : UIWidgetContainer
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool m_value;

    public bool value
    {
        get { return m_value; }
        set
        {
            if (m_value == value) return;
            m_value = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    void OnClick() { value = !value; }
}

public class UISlider : UIWidgetContainer
{
    public float value;
    public float alpha = 1f;
}

public class UIInput : UIWidgetContainer
{
    public string value = string.Empty;
}

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    List<Transform> Children()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeSelf) list.Add(child);
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = Children();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        List<Transform> list = Children();
        for (int i = 0; i < list.Count; ++i)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(cellWidth * column, -cellHeight * row, 0f);
        }
    }
}

public class UIRoot : UIWidgetContainer
{
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public static void Broadcast(string funcName)
    {
        foreach (UIRoot root in list.ToList())
            if (root != null) root.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    float m_elapsed;

    protected abstract void OnUpdate(float factor);

    protected void Restart(float time)
    {
        duration = time;
        m_elapsed = 0f;
        enabled = true;
        if (time <= 0f) Finish();
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        if (m_elapsed >= duration) Finish();
        else OnUpdate(m_elapsed / duration);
    }

    void Finish()
    {
        OnUpdate(1f);
        enabled = false;
    }

    protected static T Get<T>(GameObject go) where T : UITweener
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Get<TweenAlpha>(go);
        UIRect rect = go.GetComponent<UIRect>();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        tween.Restart(duration);
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Get<TweenScale>(go);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.Restart(duration);
        return tween;
    }
}
