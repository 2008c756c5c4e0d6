/*
 * Plays the BoardFalseCreat clip on every enable and switches to BoardFalseHide after delectTime
 * seconds. DestoryThisGameObject removes the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardFalse : MonoBehaviour
{
    public float delectTime;
    Animation ani;
    void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }

    void OnEnable()
    {
        ani.Play("BoardFalseCreat");
        Invoke("PlayHideAnimation", delectTime);
    }
    void PlayHideAnimation()
    {
        ani.Play("BoardFalseHide");
    }
    public void DestoryThisGameObject()
    {
        Destroy(this.gameObject);
    }
}
