/*
 * Plays a show clip each time it is enabled, then plays a hide clip hideTime seconds later through
 * Invoke. Invoke runs on scaled time, so a zero timeScale delays the hide clip.
 */
using UnityEngine;

public class point : MonoBehaviour {
    public float hideTime;
    private Animation ani;

    private void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }
    private void OnEnable()
    {
        ani.Play("pointAnimation");
        Invoke("PlayHideAnimation", hideTime);
    }
    private void PlayHideAnimation()
    {
        ani.Play("pointHideAnimation");
    }
    public void DestoryThisGameObject()
    {
        Destroy(this.gameObject);
    }
}
