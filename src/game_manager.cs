using UnityEngine;

/// <summary>
/// The scene's game manager: the player's data, the screen scale, the settings and the listener
/// of windows that have no father window.
/// </summary>
public class game_manager : pvz_monobase
{
    public static game_manager gameManager;
    public static float screenScaleX = 1.0f;
    public static float screenScaleY = 1.0f;
    public static PVZ_playerProfile_ctrl Player;
    public static GameObject audioManager;
    public bool IsDebug = false;

    void Awake()
    {
        gameManager = this;
    }

    /// <summary>
    /// The game starts with the saved settings and the player's data from the server.
    /// </summary>
    void Start()
    {
        audio_ctrl.changeVolume(PlayerPrefs.GetFloat("systemVolume", 1.0f));
        audio_ctrl.changeSoundMute(PlayerPrefs.GetInt("soundMute", 0) == 1);
        PVZ_playerProfile_ctrl.CreatePlayer(null);
    }

    /// <summary>
    /// Messages of windows opened without a father window. None of them needs an answer here.
    /// </summary>
    public void DoEvent(object sender, message EventMessage)
    {
    }

    /// <summary>
    /// Keeps the sound settings in PlayerPrefs.
    /// </summary>
    public static void saveSetting()
    {
        PlayerPrefs.SetFloat("systemVolume", audio_ctrl.systemVolume);
        PlayerPrefs.SetInt("soundMute", audio_ctrl.soundMute ? 1 : 0);
    }
}
