/*
 * Runs the jewel mine tutorial from fixed sample data and positions the shared PVZ_newPlayer_win
 * guide window for each step. StartJewelMineTutorial builds the sample gate and the two
 * zombie-beat results; BeatZombie returns null until it has run. ShowTutorialStep1 opens the guide
 * window and stores it, while steps 2 and 3 only move and retext that stored window, so they do
 * nothing before step 1. Step 3 adds a cloned OK button whose click either re-runs step 1 at its
 * second position or closes the guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_JewelMineTutorial
{
    private PVZ_Json_JewelMineGateInfo gateInfo;
    /// <summary>
    /// Results returned by BeatZombie for index 0 and index 1 respectively.
    /// </summary>
    private PVZ_JewelMineZombieBeatInfo beatZombie1Info;
    private PVZ_JewelMineZombieBeatInfo beatZombie2Info;
    /// <summary>
    /// Set by ShowTutorialStep1 and reused by steps 2 and 3 and by the OK button handler; nothing
    /// here clears it after the window is hidden.
    /// </summary>
    private PVZ_newPlayer_win newPlayerWin;

	public PVZ_JewelMineTutorial()
	{

    }

    /// <summary>
    /// Creates a new gate on every call, with count 5, probability 80 and two zombies. level_reward
    /// is left null, so any reader of this gate has to allow for a missing reward list.
    /// </summary>
    private void InitJewelMineGateInfo()
    {
        gateInfo = new PVZ_Json_JewelMineGateInfo();
        gateInfo.can_buy_count = "0";
        gateInfo.count = "5";
        gateInfo.helper = "1";
        gateInfo.level = "0";
        gateInfo.level_reward = null;
        gateInfo.max_multiple = "2";
        gateInfo.probability = "80";
        gateInfo.rate = "0";

        PVZ_JewelMineZombiesInfo zombiesInfo1 = new PVZ_JewelMineZombiesInfo();
        zombiesInfo1.bs = "0";
        zombiesInfo1.dt = "1";
        zombiesInfo1.hm = "1";
        zombiesInfo1.hp = "1";
        zombiesInfo1.id = "1";
        zombiesInfo1.na = "1";
        zombiesInfo1.pi = "1";
        zombiesInfo1.pt = "5";

        PVZ_JewelMineZombiesInfo zombiesInfo2 = new PVZ_JewelMineZombiesInfo();
        zombiesInfo2.bs = "0";
        zombiesInfo2.dt = "0";
        zombiesInfo2.hm = "1";
        zombiesInfo2.hp = "1";
        zombiesInfo2.id = "2";
        zombiesInfo2.na = "2";
        zombiesInfo2.pi = "2";
        zombiesInfo2.pt = "0";

        // Add order fixes the zombie indices: zombiesInfo1 is at index 0 and zombiesInfo2 is at
        // index 1.
        gateInfo.zombies = new List<PVZ_JewelMineZombiesInfo>();
        gateInfo.zombies.Add(zombiesInfo1);
        gateInfo.zombies.Add(zombiesInfo2);
    }

    /// <summary>
    /// Both results mark the zombie dead and carry three beat rewards, with no first or up rewards.
    /// The first grants two each of ids 1, 2 and 3. The second grants four of id 8 and two each of
    /// ids 6 and 7. The amounts stay strings until converted with Convert.ToInt32.
    /// </summary>
    private void InitJewelMineBeatZombieInfo()
    {
        beatZombie1Info = new PVZ_JewelMineZombieBeatInfo();
        beatZombie1Info.beat_reward = new List<PVZ_JewelMineRewardInfo>() { new PVZ_JewelMineRewardInfo("1", "2"), new PVZ_JewelMineRewardInfo("2", "2"), new PVZ_JewelMineRewardInfo("3", "2") };
        beatZombie1Info.first_reward = null;
        beatZombie1Info.is_death = "1";
        beatZombie1Info.is_first = "0";
        beatZombie1Info.is_up = "0";
        beatZombie1Info.multiple = "1";
        beatZombie1Info.probability = "100";
        beatZombie1Info.rate = "50";
        beatZombie1Info.up_reward = null;

        beatZombie2Info = new PVZ_JewelMineZombieBeatInfo();
        beatZombie2Info.beat_reward = new List<PVZ_JewelMineRewardInfo>() { new PVZ_JewelMineRewardInfo("8", "4"), new PVZ_JewelMineRewardInfo("6", "2"), new PVZ_JewelMineRewardInfo("7", "2") };
        beatZombie2Info.first_reward = null;
        beatZombie2Info.is_death = "1";
        beatZombie2Info.is_first = "0";
        beatZombie2Info.is_up = "0";
        beatZombie2Info.multiple = "2";
        beatZombie2Info.probability = "0";
        beatZombie2Info.rate = "100";
        beatZombie2Info.up_reward = null;
    }

    /// <summary>
    /// Builds the sample gate that StartJewelMineTutorial hands out and the results for BeatZombie.
    /// </summary>
    private void InitTutorialData()
    {
        InitJewelMineGateInfo();
        InitJewelMineBeatZombieInfo();
    }

    /// <summary>
    /// Opens the guide window on every call and places its whole, point and font parts for the
    /// given index. Each part is first moved to the anchor's world point, then given a fixed local
    /// position for index 1 or 2. Any other index leaves all three parts at the anchor.
    /// </summary>
    public void ShowTutorialStep1(Transform zombieRoot,int index)
    {
        GameObject win = NGUI_manager.openWindow("PVZ_newPlayer_win");
        if (win != null)
        {
            newPlayerWin = win.GetComponent<PVZ_newPlayer_win>();
            // The anchor sits a scaled offset in from the top-right screen corner. For example,
            // with screenScaleY 1 on a 1024x768 screen it is (1024 - 383.99997, 768 - 496.64) =
            // (640.00003, 271.36).
            Vector3 anchorScreenPoint = new Vector3(Screen.width - 383.99997f * game_manager.screenScaleY, Screen.height - 496.64f * game_manager.screenScaleY, 0);
            Vector3 anchorWorldPoint = NGUI_manager.GameCamera.camera.ScreenToWorldPoint(anchorScreenPoint);

            newPlayerWin.whole.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.whole.transform.position.z);
            newPlayerWin.whole.transform.localScale = new Vector3(1.3f, 1.8f, 1);
            Vector3 oldLocalPosition = newPlayerWin.whole.transform.localPosition;        
            switch (index)
            {
                case 1:
                    newPlayerWin.whole.transform.localPosition = new Vector3(-313.6684f, -42.71858f, oldLocalPosition.z);
                    break;
                case 2:
                    newPlayerWin.whole.transform.localPosition = new Vector3(-10f, -52.71858f, oldLocalPosition.z);
                    break;
            }
            newPlayerWin.point.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.point.transform.position.z);
            newPlayerWin.point.transform.localEulerAngles = new Vector3(0, 0, 270);
            oldLocalPosition = newPlayerWin.point.transform.localPosition;
            switch (index)
            {
                case 1:
                    newPlayerWin.point.transform.localPosition = new Vector3(-228.6684f, -32.71858f, oldLocalPosition.z);
                    break;
                case 2:
                    newPlayerWin.point.transform.localPosition = new Vector3(80, -32.71858f, oldLocalPosition.z);
                    break;
            }

            newPlayerWin.font.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.font.transform.position.z);
            oldLocalPosition = newPlayerWin.font.transform.localPosition;
            switch (index)
            {
                case 1:
                    newPlayerWin.font.transform.localPosition = new Vector3(-203.6684f, 17.28142f, oldLocalPosition.z);
                    break;
                case 2:
                    newPlayerWin.font.transform.localPosition = new Vector3(110f, 10, oldLocalPosition.z);
                    break;
            }
            // The text background is found by the child name textback through the title window's
            // singleton, so PVZ_jewelMineTitle.Instance must exist when this runs.
            UISlicedSprite textBack = PVZ_jewelMineTitle.Instance.GetNGUIPart<UISlicedSprite>(newPlayerWin.font.transform, "textback");
            textBack.transform.localScale = new Vector3(315, 80, textBack.transform.localScale.z);
            newPlayerWin.text.lineWidth = 300;
            newPlayerWin.text.text = PVZ_XML_manager.getLanguageByName("@JewelMine_Tutorial1");
        }
    }

    /// <summary>
    /// Returns the stored result object itself for index 0 or 1. It returns null for any other
    /// index, or before StartJewelMineTutorial has built the data.
    /// </summary>
    public void BeatZombie(int index, out PVZ_JewelMineZombieBeatInfo zombieBeatInfo)
    {
        PVZ_JewelMineZombieBeatInfo beatInfo = null;
        switch (index)
        {
            case 0:
                beatInfo = beatZombie1Info;
                break;
            case 1:
                beatInfo = beatZombie2Info;
                break;
        }

        zombieBeatInfo = beatInfo;
    }

    /// <summary>
    /// Reuses the guide window from step 1, so nothing happens without it. The anchor moves 480 by
    /// 320 scaled pixels in from the top-right corner, the whole part is enlarged to 4.7, and the
    /// second tutorial text is shown.
    /// </summary>
    public void ShowTutorialStep2(Transform parentTran)
    {
        if (newPlayerWin != null)
        {
            Vector3 anchorScreenPoint = new Vector3(Screen.width - 480 * game_manager.screenScaleY, Screen.height - 320 * game_manager.screenScaleY, 0);
            Vector3 anchorWorldPoint = NGUI_manager.GameCamera.camera.ScreenToWorldPoint(anchorScreenPoint);
            newPlayerWin.whole.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.whole.transform.position.z);
            newPlayerWin.whole.transform.localScale = new Vector3(4.7f, 4.7f, 1);
            Vector3 oldLocalPosition = newPlayerWin.whole.transform.localPosition;
            newPlayerWin.whole.transform.localPosition = new Vector3(-29f, 13f, oldLocalPosition.z);

            newPlayerWin.point.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.point.transform.position.z);
            newPlayerWin.point.transform.localEulerAngles = new Vector3(0, 0, 180);
            oldLocalPosition = newPlayerWin.point.transform.localPosition;
            newPlayerWin.point.transform.localPosition = new Vector3(-20, -230, oldLocalPosition.z);

            newPlayerWin.font.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.font.transform.position.z);
            oldLocalPosition = newPlayerWin.font.transform.localPosition;
            newPlayerWin.font.transform.localPosition = new Vector3(-120f, -250f, oldLocalPosition.z);

            // This step finds the text background as the first UISlicedSprite under the font part,
            // instead of by the textback name used in steps 1 and 3.
            Vector3 textBackScale = newPlayerWin.font.GetComponentInChildren<UISlicedSprite>().transform.localScale;
            newPlayerWin.font.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(250, 45, textBackScale.z);
            newPlayerWin.text.lineWidth = 345;
            newPlayerWin.text.text = PVZ_XML_manager.getLanguageByName("@JewelMine_Tutorial2");
        }
    }
    
    /// <summary>
    /// Builds the OK button by cloning parentTran's object, which needs a child UISlicedSprite and
    /// a BoxCollider because both are resized without checks. The clone is activated and parented
    /// under the font part, and it is placed lower for index 2 than for index 1.
    /// </summary>
    private void AddOkButton(Transform parentTran,int index)
    {
        GameObject okButton = GameObject.Instantiate(parentTran.gameObject) as GameObject;
        if (okButton != null)
        {
            okButton.SetActive(true);
            okButton.transform.parent = newPlayerWin.font.transform;
            switch (index)
            {
                case 1:
                    okButton.transform.localPosition = new Vector3(315, -117, 0);
                    break;
                case 2:
                    okButton.transform.localPosition = new Vector3(315, -150, 0);
                    break;
            }
            // Reparenting keeps the clone's world size, so its local scale is reset to one under
            // the scaled font part.
            okButton.transform.localScale = Vector3.one;

            NGUI_buttonBase buttonBase = okButton.GetComponent<NGUI_buttonBase>();
            if (buttonBase != null)
            {
                // The cloned NGUI_buttonBase is destroyed so that clicks on the clone are handled
                // by the UIEventListener set below.
                GameObject.Destroy(buttonBase);
            }

            okButton.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(80f, 40, 0);
            okButton.GetComponent<BoxCollider>().size = new Vector3(80f, 40, 0);

            // The handler captures index and okButton. For 1 it destroys this button and calls
            // ShowTutorialStep1 with index 2, which calls openWindow again and replaces
            // newPlayerWin without adding another button. For 2 it sets DestroyWhenClose before
            // hiding the guide window.
            UIEventListener.Get(okButton).onClick = delegate(GameObject go)
            {
                switch (index)
                {
                    case 1:
                        GameObject.Destroy(okButton);
                        ShowTutorialStep1(null, 2);
                        break;
                    case 2:
                        newPlayerWin.DestroyWhenClose = true;
                        newPlayerWin.hideWindow();
                        break;
                }
            };
        }
    }

    /// <summary>
    /// Squeezes the whole part to a wide, flat 5 by 0.5 strip and sets the third or fourth tutorial
    /// text by index. It then adds the OK button for the same index.
    /// </summary>
    public void ShowTutorialStep3(Transform parentTran,int index)
    {
        if (newPlayerWin != null)
        {
            Vector3 anchorScreenPoint = new Vector3(Screen.width - 383.99997f * game_manager.screenScaleY, Screen.height - 496.64f * game_manager.screenScaleY, 0);
            Vector3 anchorWorldPoint = NGUI_manager.GameCamera.camera.ScreenToWorldPoint(anchorScreenPoint);
            newPlayerWin.whole.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.whole.transform.position.z);
            newPlayerWin.whole.transform.localScale = new Vector3(5f, 0.5f, 1);
            Vector3 oldLocalPosition = newPlayerWin.whole.transform.localPosition;
            newPlayerWin.whole.transform.localPosition = new Vector3(0, 126.6451f, oldLocalPosition.z);

            newPlayerWin.point.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.point.transform.position.z);
            newPlayerWin.point.transform.localEulerAngles = new Vector3(0, 0, 180);
            oldLocalPosition = newPlayerWin.point.transform.localPosition;
            newPlayerWin.point.transform.localPosition = new Vector3(0, 86.64505f, oldLocalPosition.z);

            newPlayerWin.font.transform.position = new Vector3(anchorWorldPoint.x, anchorWorldPoint.y, newPlayerWin.font.transform.position.z);
            oldLocalPosition = newPlayerWin.font.transform.localPosition;
            newPlayerWin.font.transform.localPosition = new Vector3(-180f, 56.64505f, oldLocalPosition.z);
            UISlicedSprite textBack = PVZ_jewelMineTitle.Instance.GetNGUIPart<UISlicedSprite>(newPlayerWin.font.transform, "textback");
            // Any index other than 1 or 2 keeps the previous text and background size, and the OK
            // button added next gets no set position and a click that does nothing.
            switch (index)
            {
                case 1:
                    newPlayerWin.text.text = PVZ_XML_manager.getLanguageByName("@JewelMine_Tutorial3");
                    textBack.transform.localScale = new Vector3(370, 143, textBack.transform.localScale.z);
                    break;
                case 2:
                    textBack.transform.localScale = new Vector3(365, 175, textBack.transform.localScale.z);
                    newPlayerWin.text.text = PVZ_XML_manager.getLanguageByName("@JewelMine_Tutorial4");
                    break;
            }
            AddOkButton(parentTran,index);
        }
    }

    /// <summary>
    /// Returns the fixed sample gate built by InitTutorialData.
    /// </summary>
    public void StartJewelMineTutorial(out PVZ_Json_JewelMineGateInfo jewelMineGateInfo)
    {
        // The data is rebuilt on each call, so every call hands out a new gate object and
        // BeatZombie switches to newly built results.
        InitTutorialData();

        jewelMineGateInfo = gateInfo;
    }
}
