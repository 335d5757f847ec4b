// Replacement for the iTween plug-in: the tweens the game starts, eased each frame.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween is a component on its target. Each frame it eases from "from" to "to" over "time" and
/// sends "onupdate" with the value, then "oncomplete" at the end; MoveTo moves the transform to
/// "position" instead.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInCubic }

    static readonly List<iTween> tweens = new List<iTween>();
    Hashtable args;
    Vector3 startPosition;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args).startPosition = target.transform.localPosition;
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tweens.Add(tween);
        return tween;
    }

    public static void Stop()
    {
        foreach (iTween tween in tweens.ToArray())
        {
            End(tween);
        }
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in tweens.ToArray())
        {
            if (tween == null || tween.gameObject == target)
            {
                End(tween);
            }
        }
    }

    static void End(iTween tween)
    {
        tweens.Remove(tween);
        if (tween != null)
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    float Number(string key)
    {
        return System.Convert.ToSingle(args[key]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // A missing time reads as 0, so the tween ends on its first frame; iTween defaults to 1
        // second.
        float time = Number("time");
        float t = time > 0 ? System.Math.Min(elapsed / time, 1) : 1;
        // Any other ease type, or none, is linear here; iTween defaults to easeOutExpo.
        float eased = args["easetype"] is EaseType.easeInCubic ? t * t * t : t;
        if (args.ContainsKey("position"))
        {
            // Applied to the local position, as iTween does only with islocal true.
            Vector3 end = (Vector3)args["position"];
            transform.localPosition = new Vector3(startPosition.x + (end.x - startPosition.x) * eased, startPosition.y + (end.y - startPosition.y) * eased, startPosition.z + (end.z - startPosition.z) * eased);
        }
        else
        {
            Send("onupdate", Number("from") + (Number("to") - Number("from")) * eased);
        }
        if (t >= 1)
        {
            End(this);
            Send("oncomplete", null);
        }
    }

    void Send(string key, object value)
    {
        if (args.ContainsKey(key))
        {
            GameObject target = (args[key + "target"] as GameObject) ?? gameObject;
            target.SendMessage((string)args[key], value);
        }
    }
}
