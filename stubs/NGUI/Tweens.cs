// Stand-in for NGUI's tweens (not available here): while enabled a tweener moves its factor
// towards 1 (forward) or 0 (reverse) over duration seconds, applies it, and disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    float direction = 1f;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = direction > 0f ? 0f : 1f;
        OnUpdate(tweenFactor);
    }

    void Update()
    {
        tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / duration);
        OnUpdate(tweenFactor);
        if (tweenFactor == (direction > 0f ? 1f : 0f)) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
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
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, f); }
}

/// <summary>Moves its object from one Transform's pose to another's (from its own start pose when from is unset).</summary>
public class TweenTransform : UITweener
{
    public Transform from, to;
    bool started;
    Vector3 startPos, startScale;
    Quaternion startRot;

    protected override void OnUpdate(float f)
    {
        if (!to) return;
        if (!started) { started = true; startPos = transform.position; startRot = transform.rotation; startScale = transform.localScale; }
        transform.position = Vector3.Lerp(from ? from.position : startPos, to.position, f);
        transform.rotation = Quaternion.Lerp(from ? from.rotation : startRot, to.rotation, f);
        transform.localScale = Vector3.Lerp(from ? from.localScale : startScale, to.localScale, f);
    }
}
