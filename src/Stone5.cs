/*
 * Makes promo stone 5 tappable, the twin of stone 1 with its own clip. Awake records its starting
 * pose and every enable restores it. A press outside its animation calls the native jumpPushGame
 * with GameId when the first child is active, then plays the stone's clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;

public class Stone5 : MonoBehaviour, IPointerDownHandler, IEventSystemHandler {

    private Animation ani;
    private Vector2 startPositon;
    private Quaternion startRotation;
    [DllImport("__Internal")]
    private static extern void jumpPushGame(string language);
    /// <summary>
    /// Starts as an empty string, so a jump made before a game id is assigned passes an empty id
    /// rather than null.
    /// </summary>
    public string GameId = string.Empty;
    private void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
        startPositon = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
        startRotation = this.gameObject.GetComponent<RectTransform>().rotation;
    }
    private void OnEnable()
    {
        // Resets the anchored position and rotation that the press clip may have changed, so each
        // showing starts from the recorded pose.
        this.gameObject.GetComponent<RectTransform>().anchoredPosition = startPositon;
        this.gameObject.GetComponent<RectTransform>().rotation = startRotation;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (ani.isPlaying)
        {
            return;
        }
        // The jump happens only while the first child is shown; otherwise the press just plays the
        // animation.
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            jumpPushGame(GameId);
            Debug.Log("跳转链接");
        }
        ani.Play("5animation");
    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
    }
}
