/*
 * Update adds the frame time and lerps by time/duration, so 0.2 s into a 0.5 s tween is 40% of the
 * way. Once time passes the end, or when duration is 0, the scale is set straight to the to value.
 */
using UnityEngine;

/// <summary>
/// 缩放动画：在duration秒内把transform从from缩放到to
/// 调用者在AddComponent之后才设置参数，所以在Start中开始
/// </summary>
public class XTweenScale : MonoBehaviour {
    public Vector3 from;
    public Vector3 to;
    public float duration;

    private float time;

    void Start() {
        time = 0;
        transform.localScale = from;
    }

    void Update() {
        time += Time.deltaTime;
        if(time >= duration) {
            transform.localScale = to;
        }
        else {
            transform.localScale = Vector3.Lerp(from, to, time / duration);
        }
    }
}
