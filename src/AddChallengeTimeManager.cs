/*
 * Buys extra challenge attempts for four modes (hunter, contest, territory, world dungeons)
 * through the game server. UpdateAddChallengeTimeInfo requests the purchase data, and
 * ShowAddChallengeTimeWindow reads the static addChallengeTimeInfo, showing a banner while it is
 * null. For a given mode, ShowAddChallengeTimeWindow first checks the warehouse for that mode's
 * tool. If the player holds it, a tool-use window opens. Otherwise a purchase window opens through
 * CreateAddChallengeTimeMsgWindow, tagged with the same activity ID that AddChallengeTime puts on
 * its purchase request.
 */
using UnityEngine;
using System;

/// <summary>
/// Price and count arrive as strings and are parsed on each call, so a bad value fails only when
/// read, not when stored.
/// </summary>
public class AddChallengeTimeItem
{
    public string price;
    public string num;

    /// <summary>
    /// Convert.ToInt32 returns 0 for a null string and throws FormatException for non-numeric text
    /// such as "abc".
    /// </summary>
    public int GetPrice()
    {
        return Convert.ToInt32(this.price);
    }

    public int GetNum()
    {
        return Convert.ToInt32(this.num);
    }
}

/// <summary>
/// Field names match the type strings used in both switches below, one entry per mode.
/// </summary>
public class AddChallengeTimeInfo
{
    public AddChallengeTimeItem hunter;
    public AddChallengeTimeItem contest;
    public AddChallengeTimeItem territory;
    public AddChallengeTimeItem worlddungeons;
}

public class AddChallengeTimeManager : pvz_monobase
{
    public static AddChallengeTimeInfo addChallengeTimeInfo;

    /// <summary>
    /// Sends one purchase of num attempts for the mode named by type. Any type other than the four
    /// cases leaves par1 and activiID empty, and the request is still sent with an empty type.
    /// </summary>
    public static void AddChallengeTime(int num, string type, NGUI_windowBase fatherWindow)
    {
        string par1 = string.Empty;
        string activiID = string.Empty;

        switch(type)
        {
            case "hunter":
                activiID = "AddGeneralChallengeNumForHunter";
                // Each par1 value equals the warehouse tool ID that ShowAddChallengeTimeWindow
                // checks for the same mode (hunter also checks 7 there).
                par1 = "6";
                break;

            case "contest":
                activiID = "AddGeneralChallengeNumForContest";
                par1 = "8";
                break;

            case "territory":
                activiID = "AddGeneralChallengeNumForTerritory";
                par1 = "507";
                break;

            case "worlddungeons":
                activiID = "AddGeneralChallengeNumForWorldDungeons";
                par1 = "612";
                break;

        }

        string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=account&a=useOf&type=" + par1 + "&buy_num=" + num.ToString() + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(false);
        
        // Clearing the list first means beginNetNodeList runs only this request and drops whatever
        // was queued before.
        PVZ_networkManager.CleanNetNodeList();
        // activiID becomes the node's description, which lets fatherWindow's response handler tell
        // which mode's purchase returned.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, activiID, 30001, path));
        PVZ_networkManager.beginNetNodeList();
    }

    public static void UpdateAddChallengeTimeInfo()
    {
        string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=account&a=getLeftChaBuyNum&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(false);

        PVZ_networkManager.CleanNetNodeList();
        // No father window is given, so the response is tied only to the
        // "UpdateAddChallengeTimeInfo" description.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "UpdateAddChallengeTimeInfo", 30000, path));
        PVZ_networkManager.beginNetNodeList();
    }

    public static void ShowAddChallengeTimeWindow(string type, NGUI_windowBase fatherWindow)
    {
        Debug.LogError("ShowAddChallengeTimeWindow");
        string defaultShow = PVZ_XML_manager.getLanguageByName("@StoneDungeons21");

        // While the purchase data has not been loaded, every mode gets the default banner and
        // nothing opens.
        if (addChallengeTimeInfo == null)
        {
            game_manager.CreateYellowBanner(defaultShow);
            return;
        }

        switch(type)
        {
            case "hunter":
                PVZ_Tool_info bookInFirstCave = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(6);
                PVZ_Tool_info bookInSecondCave = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(7);

                // Hunter accepts either of two tools (6 or 7). Only when both are missing does it
                // fall back to buying.
                if (bookInFirstCave == null && bookInSecondCave == null)
                {
                    // A count of 0 shows the same banner as missing data, so no purchase window
                    // opens with nothing to buy.
                    if(addChallengeTimeInfo.hunter.GetNum() == 0)
                    {
                        game_manager.CreateYellowBanner(defaultShow);
                        return;
                    }

                    // The parsed count is passed as the window's maximum, and the price as the
                    // unit price.
                    CreateAddChallengeTimeMsgWindow("AddGeneralChallengeNumForHunter", addChallengeTimeInfo.hunter.GetNum(), addChallengeTimeInfo.hunter.GetPrice(), fatherWindow);
                }
                else
                {
                    NGUI_manager.openWindow("PVZ_WindowUseBookInCave");
                }
                break;

            case "contest":
                PVZ_Tool_info contestTime = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(8);

                if(contestTime == null)
                {
                    if(addChallengeTimeInfo.contest.GetNum() == 0)
                    {
                        game_manager.CreateYellowBanner(defaultShow);
                        return;
                    }
                    CreateAddChallengeTimeMsgWindow("AddGeneralChallengeNumForContest", addChallengeTimeInfo.contest.GetNum(), addChallengeTimeInfo.contest.GetPrice(), fatherWindow);
                }
                else
                {
                    // Holding the contest tool opens a prompt bound to fatherWindow instead of the
                    // purchase window.
                    GameObject NguiObj = NGUI_manager.openWindow("PVZ_promptWindow");
                    PVZ_promptWindow promptWindow = NguiObj.GetComponent<PVZ_promptWindow>();
                    promptWindow.SetFatherWindow(fatherWindow);
                    promptWindow.InitUI();
                }
                break;

            case "territory":
                PVZ_Tool_info territoryTime = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(507);

                if(territoryTime == null)
                {
                    if(addChallengeTimeInfo.territory.GetNum() == 0)
                    {
                        game_manager.CreateYellowBanner(defaultShow);
                        return;
                    }
                    CreateAddChallengeTimeMsgWindow("AddGeneralChallengeNumForTerritory", addChallengeTimeInfo.territory.GetNum(), addChallengeTimeInfo.territory.GetPrice(), fatherWindow);
                }
                else
                {
                    PVZ_windowAddTerritoryChallengeTimes territoryChallengeWindow = NGUI_manager.openWindow("PVZ_windowAddTerritoryChallengeTimes").GetComponent<PVZ_windowAddTerritoryChallengeTimes>();
                    territoryChallengeWindow.InitAddChallengeTimes();
                }
                break;

            case "worlddungeons":
                PVZ_Tool_info worldDungeonsTime = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(612);
                
                if(worldDungeonsTime == null)
                {
                    if(addChallengeTimeInfo.worlddungeons.GetNum() == 0)
                    {
                        game_manager.CreateYellowBanner(defaultShow);
                        return;
                    }
                    CreateAddChallengeTimeMsgWindow("AddGeneralChallengeNumForWorldDungeons", addChallengeTimeInfo.worlddungeons.GetNum(), addChallengeTimeInfo.worlddungeons.GetPrice(), fatherWindow);
                }
                else
                {
                    // When the tool is held, the option window is filled from that warehouse
                    // entry: its name and amount, and an icon loaded from Resources by its image
                    // id. It is tagged "add_caveNum" rather than a purchase activity ID.
                    string tishi = PVZ_XML_manager.getLanguageByName("@IOS_fuben12", "1", "1", string.Empty, string.Empty, string.Empty);

                    GameObject windowObj = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow);
                    PVZ_Window_msgItemOption window = windowObj.GetComponent<PVZ_Window_msgItemOption>();
                    window.SetFatherWindow(fatherWindow);
                    Texture2D texture = Resources.Load("PVZ/texture/tool_ico/" + worldDungeonsTime.Get_img_id()) as Texture2D;

                    window.initPanle(tishi, worldDungeonsTime.Get_name(), worldDungeonsTime.Get_amount(), 1, 1, texture, "add_caveNum");
                    window.text_var_name = worldDungeonsTime.Get_name();
                }
                break;
        }
    }

    /// <summary>
    /// Opens the shared item-option window in buy mode. activiID is passed as its last argument,
    /// which is the same string AddChallengeTime later uses as the node description. The price is
    /// set on the window before initPanle runs.
    /// </summary>
    public static void CreateAddChallengeTimeMsgWindow(string activiID, int maxCanBuyNum, int price, NGUI_windowBase fatherWindow)
    {
        PVZ_Window_msgItemOption window = NGUI_manager.openWindow("PVZ_Window_msgItemOption").GetComponent<PVZ_Window_msgItemOption>();
        window.SetFatherWindow(fatherWindow);
        window.text_var_price = price;

        Texture2D texture2d=PVZ_Tool_manager.GetIcoByImgID(295);

        string tishi1 = PVZ_XML_manager.getLanguageByName("@windowStore007");
        string tishi2 = PVZ_XML_manager.getLanguageByName("@StoneDungeons19", "10", "1", string.Empty, string.Empty, string.Empty);
        window.initPanle(tishi2, tishi1, maxCanBuyNum, 1, 1, texture2d, activiID);
    }
}
