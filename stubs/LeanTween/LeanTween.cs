// Small replacement for the LeanTween tween library (own code, not the library): only
// moveLocalX and setOnComplete, which LevelManager calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>Moves localPosition.x from where it is to `to` over `time` seconds of frame time.</summary>
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
            tweens.Clear();
        }
        LTDescr tween = new LTDescr { target = gameObject.transform, from = gameObject.transform.localPosition.x, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            if (t.target == null)
            {
                tweens.Remove(t);
                continue;
            }
            t.passed += Time.deltaTime;
            float k = t.time > 0 ? Math.Min(1, t.passed / t.time) : 1;
            t.target.localPosition = new Vector3(t.from + (t.to - t.from) * k, t.target.localPosition.y, t.target.localPosition.z);
            if (k >= 1)
            {
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }
}

public class LTDescr
{
    internal Transform target;
    internal float from, to, time, passed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}
