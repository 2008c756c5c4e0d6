/*
 * Drives the fifth difficulty star: it plays its creation clip on every enable and plays a hide
 * clip when asked.
 */
using UnityEngine;

public class Star5 : MonoBehaviour {

    public Animation ani;
    private void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {

        ani.Play("Start5Creat");
    }
    public void ShowHidePanelAni()
    {
        // Fetches the Animation if Awake has not run yet; stopping first lets the hide clip cut
        // off any creation clip still playing.
        if (ani == null)
        {
            ani = this.gameObject.GetComponent<Animation>();
        }
        ani.Stop();
        ani.Play("Start5Hide");
    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
    }
    public void playStarVideo()
    {

    }
}
