// Stand-in for the iTween tweening plug-in: a small working replacement written from its callers in
// src/. Each call adds an iTween component to the object; the component moves, turns, scales or
// counts a value over the frames (Time.deltaTime, or unscaled time with "ignoretimescale"), after
// its "delay", with the ease chosen, loops per "looptype", calls its callbacks by message name
// (SendMessage, no receiver required) and destroys itself when it ends. A new tween of the same kind
// on the same object replaces the one still running there.
// Hash keys read: name, time, speed (time = distance / speed, wins over time), delay, easetype
// (EaseType or its name; easeOutExpo when absent), looptype (LoopType or its name), islocal, space,
// orienttopath, ignoretimescale, position, path, amount, rotation, scale, looktarget, axis, from, to,
// oncomplete, oncompletetarget, onupdate, onupdatetarget. "time" is 1 when neither time nor speed is
// given; a time of 0 or less ends the tween at its first frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInBounce, easeOutExpo }

    public enum LoopType { none, loop, pingPong }

    /// <summary>The "name" given in the hash; null when none was given.</summary>
    public string _name;

    enum Kind { MoveTo, MoveAdd, RotateTo, RotateAdd, ScaleTo, ScaleAdd, ValueTo, LookTo }

    const float Tolerance = 1E-4f;

    Kind kind;
    float time = 1f, speed, delay;
    bool hasSpeed, isLocal, orientToPath, ignoreTimeScale;
    Space space = Space.Self;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;
    string onComplete, onUpdate;
    GameObject onCompleteTarget, onUpdateTarget;

    // What the hash asks for, read when the tween is launched.
    Vector3 targetValue, amount;
    Vector3[] path;
    string axis;
    Vector2 fromValue, toValue;

    // Worked out when the tween starts, after its delay.
    bool running, reverse;
    float elapsed, lastEase;
    Vector3 startValue, endValue;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static iTween MoveTo(GameObject target, Hashtable args)
    {
        return Launch(target, args, Kind.MoveTo);
    }

    public static void MoveFrom(GameObject target, Vector3 position, float time)
    {
        MoveFrom(target, Hash("position", position, "time", time));
    }

    /// <summary>The object jumps to "position" at once and tweens back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.MoveTo);
        Vector3 from = tween.targetValue;
        tween.targetValue = tween.isLocal ? target.transform.localPosition : target.transform.position;
        if (tween.isLocal) target.transform.localPosition = from;
        else target.transform.position = from;
    }

    public static void MoveAdd(GameObject target, Vector3 amount, float time)
    {
        MoveAdd(target, Hash("amount", amount, "time", time));
    }

    /// <summary>Moves by "amount" in the object's own space as it starts (in world space with "space" Space.World).</summary>
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveAdd);
    }

    /// <summary>Turns to the euler angles "rotation" (local ones with "islocal") the short way round.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateTo);
    }

    /// <summary>Turns by the euler angles "amount" about the object's own axes.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateAdd);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Hash("scale", scale, "time", time), Kind.ScaleTo);
    }

    /// <summary>The local scale jumps to "scale" at once and tweens back to what it was.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.ScaleTo);
        Vector3 from = tween.targetValue;
        tween.targetValue = target.transform.localScale;
        target.transform.localScale = from;
    }

    public static void ScaleAdd(GameObject target, Vector3 amount, float time)
    {
        ScaleAdd(target, Hash("amount", amount, "time", time));
    }

    public static void ScaleAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ScaleAdd);
    }

    /// <summary>Counts a Vector2 from "from" to "to", handing each frame's value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ValueTo);
    }

    /// <summary>Turns to face the point "looktarget"; with "axis" ("x", "y" or "z") only about that axis.</summary>
    public static iTween LookTo(GameObject target, Hashtable args)
    {
        return Launch(target, args, Kind.LookTo);
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other.kind != kind) continue;
            other.enabled = false;
            Destroy(other);
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.onCompleteTarget = target;
        tween.onUpdateTarget = target;
        tween.Read(args);
        return tween;
    }

    void Read(Hashtable args)
    {
        foreach (DictionaryEntry entry in args)
        {
            object value = entry.Value;
            switch ((string)entry.Key)
            {
                case "name": _name = (string)value; break;
                case "time": time = Convert.ToSingle(value); break;
                case "speed": speed = Convert.ToSingle(value); hasSpeed = true; break;
                case "delay": delay = Convert.ToSingle(value); break;
                case "easetype": easeType = value is string easeName ? (EaseType)Enum.Parse(typeof(EaseType), easeName) : (EaseType)value; break;
                case "looptype": loopType = value is string loopName ? (LoopType)Enum.Parse(typeof(LoopType), loopName) : (LoopType)value; break;
                case "islocal": isLocal = (bool)value; break;
                case "space": space = (Space)value; break;
                case "orienttopath": orientToPath = (bool)value; break;
                case "ignoretimescale": ignoreTimeScale = (bool)value; break;
                case "position":
                case "rotation":
                case "scale":
                case "looktarget": if (Reads((string)entry.Key)) targetValue = (Vector3)value; break;
                case "path": path = (Vector3[])value; break;
                case "amount": amount = (Vector3)value; break;
                case "axis": axis = (string)value; break;
                case "from": fromValue = (Vector2)value; break;
                case "to": toValue = (Vector2)value; break;
                case "oncomplete": onComplete = (string)value; break;
                case "oncompletetarget": onCompleteTarget = (GameObject)value; break;
                case "onupdate": onUpdate = (string)value; break;
                case "onupdatetarget": onUpdateTarget = (GameObject)value; break;
            }
        }
    }

    /// <summary>Whether this kind of tween takes its end value from that key.</summary>
    bool Reads(string key)
    {
        switch (kind)
        {
            case Kind.MoveTo: return key == "position";
            case Kind.RotateTo: return key == "rotation";
            case Kind.ScaleTo: return key == "scale";
            case Kind.LookTo: return key == "looktarget";
            default: return false;
        }
    }

    void Update()
    {
        float deltaTime = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!running)
        {
            delay -= deltaTime;
            if (delay > Tolerance) return;
            deltaTime = -delay;
            Begin();
            running = true;
        }

        elapsed += deltaTime;
        bool ended = time <= 0f || elapsed >= time - Tolerance;
        float percent = ended ? 1f : elapsed / time;
        Apply(Ease(easeType, reverse ? 1f - percent : percent));
        if (!ended) return;

        switch (loopType)
        {
            case LoopType.none:
                Destroy(this);
                if (onComplete != null)
                    onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
                break;
            case LoopType.loop:
                elapsed = 0f;
                Apply(0f);
                break;
            case LoopType.pingPong:
                elapsed = 0f;
                reverse = !reverse;
                break;
        }
    }

    /// <summary>Takes the start values and, with a speed, the time the distance needs.</summary>
    void Begin()
    {
        Transform t = transform;
        float distance = 0f;
        if (kind == Kind.MoveAdd && space == Space.Self) amount = t.TransformDirection(amount);
        switch (kind)
        {
            case Kind.MoveTo:
                if (path != null)
                {
                    for (int i = 1; i < path.Length; i++) distance += Vector3.Distance(path[i - 1], path[i]);
                    break;
                }
                startValue = isLocal ? t.localPosition : t.position;
                endValue = targetValue;
                distance = Vector3.Distance(startValue, endValue);
                break;
            case Kind.RotateTo:
            case Kind.LookTo:
                startValue = isLocal && kind == Kind.RotateTo ? t.localEulerAngles : t.eulerAngles;
                Vector3 euler = targetValue;
                if (kind == Kind.LookTo)
                {
                    euler = Quaternion.LookRotation(targetValue - t.position).eulerAngles;
                    if (axis == "x") euler = new Vector3(euler.x, startValue.y, startValue.z);
                    if (axis == "y") euler = new Vector3(startValue.x, euler.y, startValue.z);
                    if (axis == "z") euler = new Vector3(startValue.x, startValue.y, euler.z);
                }
                endValue = new Vector3(
                    startValue.x + Mathf.DeltaAngle(startValue.x, euler.x),
                    startValue.y + Mathf.DeltaAngle(startValue.y, euler.y),
                    startValue.z + Mathf.DeltaAngle(startValue.z, euler.z));
                distance = Vector3.Distance(startValue, endValue);
                break;
            case Kind.ScaleTo:
                startValue = t.localScale;
                endValue = targetValue;
                distance = Vector3.Distance(startValue, endValue);
                break;
            case Kind.MoveAdd:
            case Kind.RotateAdd:
            case Kind.ScaleAdd:
                distance = amount.magnitude;
                break;
            case Kind.ValueTo:
                distance = (toValue - fromValue).magnitude;
                break;
        }
        if (hasSpeed) time = distance / speed;
    }

    /// <summary>Puts the object where the eased progress e (0 at the start, 1 at the end) says.</summary>
    void Apply(float e)
    {
        Transform t = transform;
        float step = e - lastEase;
        lastEase = e;
        switch (kind)
        {
            case Kind.MoveTo:
                Vector3 before = t.position;
                Vector3 position = path != null ? PathPoint(e) : Lerp(startValue, endValue, e);
                if (isLocal && path == null) t.localPosition = position;
                else t.position = position;
                Orient(t.position - before);
                break;
            case Kind.MoveAdd:
                t.position += amount * step;
                Orient(amount * step);
                break;
            case Kind.RotateTo:
            case Kind.LookTo:
                Vector3 euler = Lerp(startValue, endValue, e);
                if (isLocal && kind == Kind.RotateTo) t.localEulerAngles = euler;
                else t.eulerAngles = euler;
                break;
            case Kind.RotateAdd:
                t.Rotate(amount * step, Space.Self);
                break;
            case Kind.ScaleTo:
                t.localScale = Lerp(startValue, endValue, e);
                break;
            case Kind.ScaleAdd:
                t.localScale += amount * step;
                break;
        }

        if (onUpdate != null)
        {
            object value = kind == Kind.ValueTo ? (object)(fromValue * (1f - e) + toValue * e) : null;
            onUpdateTarget.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Exact at both ends, so a finished tween rests on its end value.</summary>
    static Vector3 Lerp(Vector3 a, Vector3 b, float e)
    {
        return a * (1f - e) + b * e;
    }

    /// <summary>With "orienttopath", the object faces the way it has just moved.</summary>
    void Orient(Vector3 moved)
    {
        if (orientToPath && moved != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(moved);
    }

    /// <summary>A point on the smooth curve (Catmull-Rom) through the points of "path"; e runs from the first point to the last.</summary>
    Vector3 PathPoint(float e)
    {
        int last = path.Length - 1;
        if (last == 0) return path[0];
        float scaled = e * last;
        int i = Mathf.Clamp((int)Math.Floor(scaled), 0, last - 1);
        float u = scaled - i;
        Vector3 p1 = path[i], p2 = path[i + 1];
        Vector3 p0 = i > 0 ? path[i - 1] : p1 * 2f - p2;
        Vector3 p3 = i + 2 <= last ? path[i + 2] : p2 * 2f - p1;
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }

    /// <summary>Falls to 1 and bounces back three times, each bounce a quarter as high as the one before.</summary>
    static float BounceOut(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f) return k * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }
}
