/*
 * Draws one day of the challenge calendar. SetItemInfo writes Date into the label and chooses the
 * background sprite and text colour from ChallengePanel.instance according to itemState.
 */
using UnityEngine;
using UnityEngine.UI;

public class DateItem : MonoBehaviour {
    public DateItemState itemState;
    public int Date;
    public Image m_Image;
    public Text m_Text;
    // Use this for initialization
    void Start() {
    
    }

    void OnEnable() {
       
    }

    // Update is called once per frame
    void Update() {
    
    }

    /// <summary>
    /// Needs Date and itemState set and ChallengePanel.instance present; a state that matches no
    /// branch still updates the text but leaves sprite and colour unchanged.
    /// </summary>
    public void SetItemInfo() {
        m_Text.text = Date.ToString();
        if(itemState == DateItemState.NoSign) {
            m_Image.sprite = ChallengePanel.instance.NoSignGround;
            m_Text.color = ChallengePanel.instance.NoSignColor;
        }
        else if(itemState == DateItemState.YesSign) {

            m_Image.sprite = ChallengePanel.instance.YesSignGround;
            m_Text.color = ChallengePanel.instance.YesSignColor;
            
            // Each call in the signed or today state adds two more Shadow components to the label
            // object.
            Shadow[] shadows = new Shadow[2];
            shadows[0] = m_Text.gameObject.AddComponent<Shadow>();
            shadows[1] = m_Text.gameObject.AddComponent<Shadow>();
            shadows[0] = ChallengePanel.instance.YesSignShadow1;
            shadows[1] = ChallengePanel.instance.YesSignShadow2;
        }
        else if(itemState == DateItemState.TodaySign) {

            m_Image.sprite = ChallengePanel.instance.TodaySignGround;
            m_Text.color = ChallengePanel.instance.TodaySignColor;

            Shadow[] shadows = new Shadow[2];
            shadows[0] = m_Text.gameObject.AddComponent<Shadow>();
            shadows[1] = m_Text.gameObject.AddComponent<Shadow>();
            shadows[0] = ChallengePanel.instance.TodaySignShadow1;
            shadows[1] = ChallengePanel.instance.TodaySignShadow2;
        }
        else if(itemState == DateItemState.WillSign) {

            m_Image.sprite = ChallengePanel.instance.WillSignGround;
            m_Text.color = ChallengePanel.instance.WillSignColor;
        }
    }
}
