// Stand-in for iTween: the tweens the game starts (move, move from, scale, fade and colour alpha).
// Each is a component on the target object that runs over its time in Update with linear easing,
// ends exactly on its target value and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeOutCubic, easeInExpo }

    float duration, elapsed;
    Action<float> apply;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Duration(Hashtable args) => args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    static bool IsLocal(Hashtable args) => args.ContainsKey("islocal") && (bool)args["islocal"];

    static void Begin(GameObject target, Hashtable args, Action<float> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.duration = Duration(args);
        tween.apply = apply;
    }

    static Func<Vector3> Getter(Transform t, bool local) => () => local ? t.localPosition : t.position;

    static Action<Vector3> Setter(Transform t, bool local) => v => { if (local) t.localPosition = v; else t.position = v; };

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = IsLocal(args);
        var set = Setter(target.transform, local);
        var from = Getter(target.transform, local)();
        var points = args["path"] is Vector3[] path ? path : new[] { (Vector3)args["position"] };
        Begin(target, args, t =>
        {
            // Equal time for each leg: from the start to the first point, then point to point.
            float legs = t * points.Length;
            int leg = Math.Min((int)legs, points.Length - 1);
            var a = leg == 0 ? from : points[leg - 1];
            set(Vector3.Lerp(a, points[leg], legs - leg));
        });
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        bool local = IsLocal(args);
        var set = Setter(target.transform, local);
        var to = Getter(target.transform, local)();
        var from = (Vector3)args["position"];
        set(from);
        Begin(target, args, t => set(Vector3.Lerp(from, to, t)));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var t0 = target.transform;
        var from = t0.localScale;
        var to = (Vector3)args["scale"];
        Begin(target, args, t => t0.localScale = Vector3.Lerp(from, to, t));
    }

    public static void FadeTo(GameObject target, Hashtable args) => Alpha(target, args, Convert.ToSingle(args["alpha"]), false);

    public static void ColorTo(GameObject target, Hashtable args) => Alpha(target, args, Convert.ToSingle(args["a"]), false);

    public static void ColorFrom(GameObject target, Hashtable args) => Alpha(target, args, Convert.ToSingle(args["a"]), true);

    // Tweens the alpha of the object's SpriteRenderer colour to the value, or from it back to the
    // current alpha.
    static void Alpha(GameObject target, Hashtable args, float value, bool from)
    {
        var renderer = target.GetComponent<SpriteRenderer>();
        if (renderer == null) return;
        float current = renderer.color.a;
        float a = from ? value : current, b = from ? current : value;
        var c = renderer.color;
        c.a = a;
        renderer.color = c;
        Begin(target, args, t =>
        {
            var color = renderer.color;
            color.a = Mathf.Lerp(a, b, t);
            renderer.color = color;
        });
    }

    void Update()
    {
        // A copy made by Instantiate has no tween to run.
        if (apply == null) { Destroy(this); return; }
        elapsed += Time.deltaTime;
        // Within a hair of the end counts as the end, so summed frame times land on the target.
        float t = elapsed >= duration - 1e-4f ? 1f : elapsed / duration;
        apply(t);
        if (t >= 1f) Destroy(this);
    }
}
