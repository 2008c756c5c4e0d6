using UnityEngine;

public class LeafPanel : MonoBehaviour {

    Animation ani;

	// Use this for initialization
	void Awake () {
        ani = gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        ani.Play("leafParent");
    }

    // Update is called once per frame
    void Update () {
    }

    public void ShowHidePanelAni()
    {
        ani.Play("LeafHide");
    }

    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }

}
