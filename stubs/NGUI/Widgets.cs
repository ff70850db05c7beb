// Stand-in for the NGUI widget library (not available here): widgets keep what they would draw,
// a button runs its click delegates, an EventDelegate calls its target's method by name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget
{
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        foreach (EventDelegate d in onClick.ToArray()) d.Execute();
    }
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (target)
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, System.Type.EmptyTypes, null).Invoke(target, null);
    }
}
