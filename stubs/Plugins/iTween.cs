// Stand-in for the iTween tweening plug-in: each tween is an iTween component on its target that
// moves, scales, rotates, shakes or counts a value linearly in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every tween here starts at once and runs linearly: "easetype" and "delay" are never read, unlike
/// iTween, which eases with easeOutExpo by default and waits out a delay.
/// </summary>
public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Value, Shake, Rotate }

    static readonly List<iTween> live = new List<iTween>();
    static readonly System.Random shakeRandom = new System.Random();

    Kind kind;
    string tweenName;
    bool local;
    bool loop;
    bool stopped;
    float duration;
    float elapsed;
    Vector3 from;
    Vector3 to;
    string onUpdate;
    GameObject onUpdateTarget;
    string onComplete;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = IsLocal(args);
        Vector3 start = isLocal ? target.transform.localPosition : target.transform.position;
        Create(target, args, Kind.Move, start, Axes(args, start));
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        bool isLocal = IsLocal(args);
        Vector3 end = isLocal ? target.transform.localPosition : target.transform.position;
        Vector3 start = Axes(args, end);
        if (isLocal) target.transform.localPosition = start;
        else target.transform.position = start;
        Create(target, args, Kind.Move, start, end);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localScale;
        Create(target, args, Kind.Scale, start, Axes(args, start));
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        Vector3 start = Axes(args, end);
        target.transform.localScale = start;
        Create(target, args, Kind.Scale, start, end);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Create(target, args, Kind.Value, new Vector3(Number(args["from"], 0), 0, 0), new Vector3(Number(args["to"], 0), 0, 0));
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        // from: the resting position; to: the largest offset on each axis.
        Create(target, args, Kind.Shake, target.transform.position,
            new Vector3(Number(args["x"], 0), Number(args["y"], 0), Number(args["z"], 0)));
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localEulerAngles;
        Vector3 end = start + new Vector3(Number(args["x"], 0), Number(args["y"], 0), Number(args["z"], 0));
        Create(target, args, Kind.Rotate, start, end);
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in live.ToArray())
        {
            if (tween == null || tween.stopped || tween.tweenName != name)
                continue;
            tween.Stop();
        }
    }

    static float Number(object value, float fallback)
    {
        return value == null ? fallback : Convert.ToSingle(value);
    }

    static bool IsLocal(Hashtable args)
    {
        return args["islocal"] is bool b && b;
    }

    static Vector3 Axes(Hashtable args, Vector3 current)
    {
        return new Vector3(Number(args["x"], current.x), Number(args["y"], current.y), Number(args["z"], current.z));
    }

    static void Create(GameObject target, Hashtable args, Kind kind, Vector3 from, Vector3 to)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old != null && !old.stopped && old.kind == kind)
                old.Stop();
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.tweenName = args["name"] as string;
        tween.local = IsLocal(args);
        // Only "loop" repeats; a "pingpong" looptype runs once in this stub, while iTween plays it
        // back and forth.
        tween.loop = args["looptype"] as string == "loop";
        tween.duration = Number(args["time"], 1);
        tween.from = from;
        tween.to = to;
        tween.onUpdate = args["onupdate"] as string;
        tween.onUpdateTarget = args["onupdatetarget"] as GameObject ?? target;
        // "oncompleteparams" is not read, so the completion message always goes without an
        // argument, unlike iTween, which passes that value along.
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        if (!live.Contains(tween))
            live.Add(tween);
    }

    void Awake()
    {
        if (!live.Contains(this))
            live.Add(this);
    }

    void OnDestroy()
    {
        live.Remove(this);
    }

    void Stop()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
            return;
        elapsed += Time.deltaTime;
        if (duration > 0 && elapsed < duration)
        {
            Apply(elapsed / duration);
            return;
        }
        if (loop)
        {
            elapsed = duration > 0 ? elapsed % duration : 0;
            Apply(duration > 0 ? elapsed / duration : 1);
            return;
        }
        Apply(1);
        Stop();
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
            onCompleteTarget.SendMessage(onComplete);
    }

    void Apply(float t)
    {
        Vector3 value = from + (to - from) * t;
        switch (kind)
        {
            case Kind.Move:
                if (local) transform.localPosition = value;
                else transform.position = value;
                break;
            case Kind.Scale:
                transform.localScale = value;
                break;
            case Kind.Rotate:
                transform.localEulerAngles = value;
                break;
            case Kind.Value:
                if (!string.IsNullOrEmpty(onUpdate) && onUpdateTarget != null)
                    onUpdateTarget.SendMessage(onUpdate, value.x);
                break;
            case Kind.Shake:
                if (t >= 1)
                {
                    transform.position = from;
                }
                else
                {
                    transform.position = from + new Vector3(Offset(to.x), Offset(to.y), Offset(to.z));
                }
                break;
        }
    }

    static float Offset(float amount)
    {
        return (float)(shakeRandom.NextDouble() * 2 - 1) * amount;
    }
}
