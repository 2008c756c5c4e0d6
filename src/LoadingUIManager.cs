/*
 * Caps the frame rate at 60 and sizes the LoadingImage child for the detected device model when
 * the loading screen starts. Models other than iphone, ipad and iphoneX keep the scene's size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 
/// 功能：Loading画面的管理
/// 
/// </summary>
public class LoadingUIManager : MonoBehaviour {


    // Use this for initialization
    void Start () {
        // Application.targetFrameRate is a global setting, so the cap stays in effect after this
        // scene.
        Application.targetFrameRate = 60;
        //根据机型不同调整图片大小
        if (GameData.model == Model.iphone)
        {
            transform.Find("LoadingImage").GetComponent<RectTransform>().sizeDelta = new Vector2(710, 930);
        }
        else if (GameData.model == Model.ipad)
        {
            transform.Find("LoadingImage").GetComponent<RectTransform>().sizeDelta = new Vector2(630, 820);
        }
        else if (GameData.model == Model.iphoneX)
        {
            transform.Find("LoadingImage").GetComponent<RectTransform>().sizeDelta = new Vector2(770, 1050);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
