// The player (stubs/Player), standing in for the Unity host: what a clip's curves leave behind at its end. The number
// buttons' NumCreatAni clip puts the number back in its slot (anchoredPosition zero) after a drop.
using UnityEngine;

namespace Player
{
    public class ClipPose : MonoBehaviour
    {
        void ResetPosition()
        {
            ((RectTransform)transform).anchoredPosition = Vector2.zero;
        }
    }
}
