/*
 * Plays sound effects, persists across scenes and is reached through SourceBase.source once Start
 * runs. PlaySound uses PlayOneShot, so effects overlap instead of replacing each other, unlike
 * MusicBase, which stops its current clip.
 */
using UnityEngine;

public class SourceBase : MonoBehaviour {
    public static SourceBase source;
    private AudioSource audioSource;
    public AudioClip MenuClick;
    public AudioClip Prompt;
    public AudioClip Star;
    public AudioClip ClickBoard;
    public AudioClip applause;
    public AudioClip stoneShaking;
    public AudioClip stoneDown;
    public AudioClip panelSlide;
    public AudioClip panelEject;
    public AudioClip promatFalse;
    // Use this for initialization
    void Start() {
        source = this;
        DontDestroyOnLoad(gameObject);
        audioSource = transform.GetComponent<AudioSource>();        
    }

    // Update is called once per frame
    void Update() {

    }

    public void PlaySound(AudioClip clip) {
        audioSource.PlayOneShot(clip);
    }

    /// <summary>
    /// Called from GameData.SetVolumeToPre; mute comes from the same text flag as the music and
    /// must be "true" or "false".
    /// </summary>
    public void SetSourceVolum() {
        audioSource.volume = GameData.SourceVolume;
        audioSource.mute = bool.Parse(GameData.GameIsMute);
    }

}
