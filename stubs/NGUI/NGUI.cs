// Stand-in for the NGUI interface kit (not NGUI's code): widgets, buttons, tweens and the tap,
// written from the game's calls. Nothing is drawn; the start prints what would be.
using System;
using System.Collections.Generic;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1280;
}

public class UIButton : MonoBehaviour
{
    bool _isEnabled = true;
    GameObject _tweenTarget;
    public Color defaultColor = Color.white;
    // What a tap runs after OnClick reaches the object's scripts (the scene's wiring).
    public List<Action> onClick = new List<Action>();

    public bool isEnabled
    {
        get { return enabled && _isEnabled; }
        set { _isEnabled = value; }
    }

    public GameObject tweenTarget
    {
        get { return _tweenTarget ? _tweenTarget : gameObject; }
        set { _tweenTarget = value; }
    }
}

// Plays while enabled, from tweenFactor in its direction, and disables itself at the end.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.25f;
    public List<Action> onFinished = new List<Action>();
    public Direction direction = Direction.Forward;
    float factor;

    public float tweenFactor
    {
        get { return factor; }
        set { factor = Math.Clamp(value, 0f, 1f); }
    }

    protected void Update()
    {
        factor += duration > 0f ? (int)direction * Time.unscaledDeltaTime / duration : (int)direction;
        if (factor >= 0f && factor <= 1f)
        {
            Sample(factor, false);
            return;
        }
        factor = Math.Clamp(factor, 0f, 1f);
        Sample(factor, true);
        enabled = false;
        foreach (Action done in onFinished.ToArray()) done();
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(factor); }
    protected abstract void OnUpdate(float factor);

    public void PlayForward() { Play(Direction.Forward); }
    public void PlayReverse() { Play(Direction.Reverse); }

    void Play(Direction towards)
    {
        direction = towards;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction == Direction.Reverse ? 1f : 0f;
        Sample(factor, false);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
    public Color from, to;
    protected override void OnUpdate(float f) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }

    // Tweens the object's widget from its color now to the given one.
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tc = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
        tc.from = go.GetComponent<UIWidget>().color;
        tc.to = color;
        tc.duration = duration;
        tc.tweenFactor = 0f;
        tc.PlayForward();
        return tc;
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    public static void PlaySound(AudioClip clip)
    {
        if (soundVolume > 0.01f) Engine.sounds.Add(clip.name);
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Console.Error.WriteLine(string.Join(" ", objs)); }
}

// Copies a member of the source into a member of the target each frame.
public class PropertyBinding : MonoBehaviour
{
    public object source, target;
    public string sourceMember, targetMember;

    void Update()
    {
        PropertyInfo sp = source.GetType().GetProperty(sourceMember);
        object value = sp != null ? sp.GetValue(source) : source.GetType().GetField(sourceMember).GetValue(source);
        PropertyInfo tp = target.GetType().GetProperty(targetMember);
        FieldInfo tf = target.GetType().GetField(targetMember);
        if ((tp != null ? tp.PropertyType : tf.FieldType) == typeof(string)) value = Convert.ToString(value);
        if (tp != null) tp.SetValue(target, value);
        else tf.SetValue(target, value);
    }
}

// The tap: it reaches only a drawn object, sends OnClick to its scripts, then runs its button's
// onClick list.
public static class UICamera
{
    // Active, on screen, its own widgets enabled, and not scaled to nothing.
    public static bool IsDrawn(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null && !w.enabled) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0f) return false;
        }
        Vector3 p = go.transform.position;
        return Math.Abs(p.x) < Screen.width / 2f && Math.Abs(p.y) < Screen.height / 2f;
    }

    public static bool Tap(string name)
    {
        GameObject go = Engine.objects.Find(o => o.name == name && IsDrawn(o));
        UIButton button = go == null ? null : go.GetComponent<UIButton>();
        if (go == null || button != null && !button.isEnabled) return false;
        go.SendMessage("OnClick");
        if (button == null) return true;
        foreach (Action action in button.onClick.ToArray())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a tap on " + name + ": " + e);
            }
        }
        return true;
    }
}
