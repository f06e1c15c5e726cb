/*
 * Manages game audio through static state shared by all code: one background AudioSource reused
 * for every track, and a short-lived object per sound effect. The mute flag is read both when
 * effects are requested and when music starts, so changing it affects later sounds as well as the
 * current track.
 */
using UnityEngine;
using System.Collections.Generic;

public class audio_ctrl : pvz_monobase
{
    public static float systemVolume;
    public static string playerName;
    public static bool soundMute;

    public static AudioSource bgm;
    public static List<AudioSource> clipList;
    

    void Start()
    {
        // The object is kept across scene loads, so sound effects parented to it are not cut off.
        DontDestroyOnLoad(this.gameObject);
        CreateBackMusic("bgm_music");
    }
    /// <summary>
    /// Adds the sound.
    /// </summary>
    /// <param name="path">Path.</param>
    public void addSound(string path)
    {
        // When muted, no object is created at all, rather than a sound playing silently.
        if (soundMute)  return;
        AudioClip clip = Resources.Load("audio/" + path) as AudioClip;
        GameObject soundObject = Instantiate(Resources.Load("audio/otherSound")) as GameObject;
        soundObject.transform.parent = this.gameObject.transform;
        soundObject.transform.localPosition = Vector3.zero;
        AudioSource audioSource = soundObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(clip);
        // The spawned object is destroyed after the clip's length, once the one-shot has finished.
        Destroy(audioSource.gameObject, clip.length);
    }
    
    /// <summary>
    /// Changes the volume.
    /// </summary>
    /// <param name="volume">Volume.</param>
    public static void changeVolume(float volume)
    {
        AudioListener.volume = volume;
        systemVolume = volume; 
    }
    /// <summary>
    /// Changes the sound mute.
    /// </summary>
    /// <param name="OnOff">If set to <c>true</c> on off.</param>
    public static void changeSoundMute(bool OnOff)
    {
        soundMute = OnOff;
        if (bgm != null) bgm.mute = OnOff;
    }
    /// <summary>
    /// creat back audio and play
    /// </summary>
    /// <param name="name"></param>
    public static void CreateBackMusic(string name)
    {
        // The AudioSource is built once from the bgm prefab. Later calls only swap its clip, reset
        // the volume to 1 and restart it.
        if (bgm == null)
        {
            GameObject bgmPerfab = Instantiate(Resources.Load("audio/bgm")) as GameObject;
            bgm = bgmPerfab.GetComponent<AudioSource>();
            AudioClip bgmClip = Resources.Load("audio/" + name) as AudioClip;
            bgm.audio.clip = bgmClip;
            bgm.audio.Play();
            bgm.mute = audio_ctrl.soundMute;
            bgm.transform.parent = game_manager.audioManager.transform;
            bgm.transform.localScale = Vector3.zero;
        }
        else
        {
            bgm.audio.Stop();
            AudioClip bgmClip = Resources.Load("audio/" + name) as AudioClip;
            bgm.audio.clip = bgmClip;
            bgm.volume = 1;
            bgm.audio.Play();
            bgm.mute = audio_ctrl.soundMute;
        }
    }

}
