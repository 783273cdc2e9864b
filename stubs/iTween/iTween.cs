// Stand-in for the iTween tweening library: only the color flash (ColorFrom) that Hero.DamageEffect uses.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Color from, original;
    float time, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // After "delay" the target's SpriteRenderer shows "color", then fades back to its color over "time".
    public static void ColorFrom(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = (Color)args["color"];
        tween.time = (float)args["time"];
        tween.delay = (float)args["delay"];
        tween.original = target.GetComponent<SpriteRenderer>().color;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float k = (elapsed - delay) / time;
        GetComponent<SpriteRenderer>().color = Color.Lerp(from, original, k);
        if (k >= 1f) Destroy(this);
    }
}
