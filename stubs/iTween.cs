// Stand-in for the iTween plug-in, which no machine here has: not iTween. It moves a transform's
// scale or rotation to a target at once for time 0, else over that many seconds of frames.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Action<float> step;
    float start, time;

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Transform t = target.transform;
        Vector3 from = t.localScale;
        Tween(target, time, k => t.localScale = from + (scale - from) * k);
    }

    public static void RotateTo(GameObject target, Vector3 angles, float time)
    {
        Transform t = target.transform;
        Quaternion a = t.rotation, b = Quaternion.Euler(angles.x, angles.y, angles.z);
        Tween(target, time, k => t.rotation = new Quaternion(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k,
            a.z + (b.z - a.z) * k, a.w + (b.w - a.w) * k));
    }

    static void Tween(GameObject target, float time, Action<float> step)
    {
        if (time <= 0)
        {
            step(1);
            return;
        }
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.step = step;
        tween.start = Time.time;
        tween.time = time;
    }

    void Update()
    {
        if (step == null) return;
        float k = Math.Min(1, (Time.time - start) / time);
        step(k);
        if (k >= 1) step = null;
    }
}
