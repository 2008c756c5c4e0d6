/*
 * Plays this tutorial page's entry clip on every enable and its hide clip when asked;
 * CloseTransform then deactivates the page object.
 */
using UnityEngine;

/// <summary>
/// 
/// 功能：教程第十二页
/// 
/// </summary>
public class GuidingNo12 : MonoBehaviour {

    Animation ani;

    // Use this for initialization
    void Awake () {
        ani = gameObject.transform.GetComponent<Animation>();
	}

    private void OnEnable()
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
