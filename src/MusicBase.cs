/*
 * Plays background music, survives scene loads and is reached through MusicBase.music once Start
 * runs. PlaySound stops the current clip before starting the new one, and SetMusicVolum applies
 * GameData's music volume and mute flag.
 */
using UnityEngine;

public class MusicBase : MonoBehaviour {
    public static MusicBase music;
    public AudioSource audioSource;
    public AudioClip MenuBgm;
    public AudioClip GameBgm;
    public AudioClip HappyBgm;

    // Use this for initialization
    void Start() {
        music = this; 
        DontDestroyOnLoad(gameObject);
        audioSource = transform.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
    }

    public void PlaySound(AudioClip clip) {
        audioSource.Stop();
        audioSource.clip = clip;
        audioSource.Play();        
    }

    public void SetMusicVolum() {
        audioSource.volume = GameData.MusicVolume;
        // Throws if GameIsMute is not "true" or "false".
        audioSource.mute = bool.Parse(GameData.GameIsMute);
    }
}
