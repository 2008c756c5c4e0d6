/*
 * Turns a press on a number button into a move, using the button object's own name as the digit it
 * stands for.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonsScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //底盘，数字按钮的共同Transform
    Transform m_transform;
    Vector2 StartPosition;
    // Use this for initialization
    void Start()
    {
        m_transform = transform;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_transform.GetComponent<Animation>().isPlaying || !m_transform.GetComponent<Button>().enabled)
        {
            return;
        }
        // int.Parse throws on a non-numeric object name, and the grandparent must carry a
        // ButtomScript.
        m_transform.parent.parent.GetComponent<ButtomScript>().SetNumToCell(int.Parse(m_transform.name));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
