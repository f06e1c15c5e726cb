using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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
    public static pvz_plantform plantform = pvz_plantform.normal;
    /// <summary>
    /// Set by windows that changed the player's diamonds (nothing here reads it).
    /// </summary>
    public static int RefreshRMB = 0;
    /// <summary>
    /// The background picture asked for and its mode.
    /// </summary>
    public static string backGroundName = string.Empty;
    public static int backGroundMode = 0;
    public bool IsDebug = false;

    void Awake()
    {
        gameManager = this;
        NGUI_manager.GameCamera = Camera.main;
    }

    /// <summary>
    /// The game starts with the saved settings, the gem exchange costs, the player's data from the
    /// server and then the player's warehouse.
    /// </summary>
    void Start()
    {
        audio_ctrl.changeVolume(PlayerPrefs.GetFloat("systemVolume", 1.0f));
        audio_ctrl.changeSoundMute(PlayerPrefs.GetInt("soundMute", 0) == 1);
        PlantGeniusXmlData.gemexchangexml = PVZ_XML_manager.LoadFileFormResources("xml/gemexchange");
        PlantGeniusXmlData.SetGemsExchangeNum();
        StartCoroutine(loadPlayerData());
    }

    private IEnumerator loadPlayerData()
    {
        yield return PVZ_playerProfile_ctrl.loadPlayer(null);
        pvz_wareHouseManager.Clear();
        PVZ_netNode_ctrl wareHouse = PVZ_networkManager.createNetNodeFromXML(null, 14);
        yield return PVZ_networkManager.loadNetNode(wareHouse);
        pvz_wareHouseManager.updateWareHouse(wareHouse);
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

    /// <summary>
    /// Now, in seconds since 1970 (UTC), as the server's times are.
    /// </summary>
    public static long GetTimeStamp()
    {
        return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Shows the background picture of that name; the scene's background is not here, the name
    /// and mode are kept.
    /// </summary>
    public static void setBackGround(string name, int mode)
    {
        backGroundName = name;
        backGroundMode = mode;
    }

    /// <summary>
    /// Adds to the player's diamonds (kind 0) or money (any other kind).
    /// </summary>
    public static void changeMoney(long delta, int kind)
    {
        if (Player == null)
        {
            return;
        }
        if (kind == 0)
        {
            Player.RMB += (int)delta;
        }
        else
        {
            Player.Money += delta;
        }
    }

    /// <summary>
    /// Adds to the player's money.
    /// </summary>
    public static void changeMoney(long delta)
    {
        changeMoney(delta, 1);
    }

    /// <summary>
    /// A yellow message line under the UI root, shown for two seconds.
    /// </summary>
    public static void CreateYellowBanner(string text)
    {
        CreateYellowBanner(text, 2.0f);
    }

    /// <summary>
    /// A yellow message line under the UI root, shown for that many seconds.
    /// </summary>
    public static void CreateYellowBanner(string text, float seconds)
    {
        GameObject banner = new GameObject("YellowBanner");
        banner.transform.parent = NGUI_manager.UIScaleRoot.transform;
        banner.transform.localPosition = Vector3.zero;
        banner.transform.localScale = Vector3.one;
        UILabel label = banner.AddComponent<UILabel>();
        label.color = Color.yellow;
        label.text = text;
        Object.Destroy(banner, seconds);
    }

    /// <summary>
    /// A new object from the prefab, under the UI root, named as the prefab.
    /// </summary>
    public static GameObject Create_NGUI_Obj(string prefabName)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("no prefab " + prefabName);
            return null;
        }
        GameObject created = Object.Instantiate(prefab) as GameObject;
        created.name = prefabName;
        created.transform.parent = NGUI_manager.UIScaleRoot.transform;
        created.transform.localPosition = Vector3.zero;
        created.transform.localScale = Vector3.one;
        return created;
    }

    /// <summary>
    /// A new effect object from the effect prefab at that path; null when there is none.
    /// </summary>
    public static GameObject CreateEffect(string path)
    {
        Object prefab = Resources.Load(path);
        if (prefab == null)
        {
            return null;
        }
        return Object.Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// The VIP badge: the grade's sprite ("v" grade, "-" style where given), shown only while the
    /// VIP time has not run out.
    /// </summary>
    public static void CheckShowVip(UISprite ico, string vip_grade, string vip_etime, int? style = null)
    {
        if (ico == null)
        {
            return;
        }
        int grade = (int)PVZ_XML_manager.GetValue(vip_grade);
        bool show = grade > 0 && PVZ_XML_manager.GetValue_double(vip_etime) > GetTimeStamp();
        ico.spriteName = "v" + grade + (style.HasValue ? "-" + style.Value : string.Empty);
        ico.gameObject.SetActive(show);
    }

    /// <summary>
    /// Sharing is offered on no platform here: the share button is hidden (where there is one).
    /// </summary>
    public static void CheckShowShareButton(Transform sure, Transform share)
    {
        CheckShowShareButton(sure, share, false);
    }

    public static void CheckShowShareButton(Transform sure, Transform share, bool canShare)
    {
        if (share != null)
        {
            share.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the reward window with the items.
    /// </summary>
    public static void ShowRewardWindow(List<json_battle_reward_toolinfo> reward, bool showShare)
    {
        PVZ_windowbattleAward award = NGUI_manager.openWindow("PVZ_windowbattleAward", null).GetComponent<PVZ_windowbattleAward>();
        award.ShowShareButton(showShare);
        award.awardList_tool = reward;
    }

    /// <summary>
    /// The data the game got is not what it expects: the error line says so.
    /// </summary>
    public static void GiveError()
    {
        PVZ_Tools.OpenSimpleMessageWindow(PVZ_XML_manager.getLanguageByName("@IOS_error_data"), null);
    }

    /// <summary>
    /// The events' state shown on the main screen would be asked for again; nothing shows it here,
    /// so nothing is sent.
    /// </summary>
    public void UpdateActivityState(object arg = null)
    {
    }

    /// <summary>
    /// Frees the assets no longer used.
    /// </summary>
    public void cleanMemory()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
