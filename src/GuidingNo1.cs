/*
 * Plays the GuidingNo1 clip on every enable, whatever the object's name. PlayHideAni runs the hide
 * clip, and CloseTransform deactivates the object so that a later enable replays the show clip.
 */
using UnityEngine;

public class GuidingNo1 : MonoBehaviour
{

    Animation ani;
    void Awake()
    {
        ani = transform.GetComponent<Animation>();
    }
    void OnEnable()
    {
        if(transform.name=="GuidingNo1")
        {
            ShowAni();
        }
        else
        {
            ShowAni();
        }
    }
    public void ShowAni()
    {
        ani.Play("GuidingNo1");
    }
    public void PlayHideAni()
    {
        ani.Play("GuidingNo1Hide");
    }
    public void CloseTransform()
    {
        gameObject.SetActive(false);
    }
}
