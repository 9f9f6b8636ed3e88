// Stand-in for NGUI: the widgets, button and event delegate the game's UI scripts use. Draws nothing.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;

    /// <summary>
    /// The click; runs the delegates over a copy of the list, as one may clear it.
    /// </summary>
    public void OnClick()
    {
        if (isActiveAndEnabled) EventDelegate.Execute(new List<EventDelegate>(onClick));
    }
}

[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (target == null) return;
        var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
        try { m?.Invoke(target, null); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list) d?.Execute();
    }
}
