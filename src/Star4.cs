/*
 * Drives the fourth difficulty star: it plays its creation clip on every enable and plays a hide
 * clip on request.
 */
using UnityEngine;

public class Star4 : MonoBehaviour {

    public Animation ani;
    private void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {

        ani.Play("Start4Creat");
    }
    public void ShowHidePanelAni()
    {
        // Fetches the Animation if Awake has not yet cached it; stopping first lets the hide clip
        // start immediately over any running creation clip.
        if (ani == null)
        {
            ani = this.gameObject.GetComponent<Animation>();
        }
        ani.Stop();
        ani.Play("Start4Hide");
    }
    public void Close_Panel()
    {
       this.gameObject.SetActive(false);
    }
    public void playStarVideo()
    {

    }

}
