/*
 * One tile of the timed gate window. SetGateInfo shows the gate's name, icon and today's attempts,
 * and Update then counts down two timers every frame. When the reset timer passes zero, the
 * attempt text shows the maximum count that was passed in. The cooldown is shown as a day count or
 * as an HH:MM:SS clock. Null data hides the tile.
 */
using UnityEngine;
using System;

public class ActivityGateItem : NGUI_buttonBase
{
    public UILabel AttackTimes;
    public UILabel LevelName;
    public UILabel CdTimeLabel;
    public UITexture LevelImage;
    public UISprite BackGround;

    public UILabel DayLabel;

    double resetLeftTime;
    double cdTime;
    bool startUpdateTime = false;

    int _maxAttackTime;
    int leftChallengeTimes;
    public void SetGateInfo(ActivityGateJsonData data, int maxAttackTime)
    {
        if (data != null)
        {
            // lcc, rest_count_time and cd_time must be numeric strings, or Convert throws.
            leftChallengeTimes = Convert.ToInt32(data.lcc);
            _maxAttackTime = maxAttackTime;
            resetLeftTime = Convert.ToDouble(data.rest_count_time);
            cdTime = Convert.ToDouble(data.cd_time);
            startUpdateTime = true;
            if (AttackTimes != null && BackGround != null)
            {
                if (data.lcc == "-1")
                {
                    BackGround.enabled = false;
                    AttackTimes.text = string.Empty;
                }
                else
                {
                    BackGround.enabled = true;
                    AttackTimes.text = PVZ_XML_manager.getLanguageByName("@ActivityGateItem_TodayAttack", data.lcc);
                }
            }

            if (LevelName != null)
            {
                LevelName.text = data.name;
            }
            if (LevelImage != null)
            {
                Texture texture = Resources.Load("PVZ/Texture/StoneDungeons/ICO/" + data.img_id) as Texture;
                if (texture != null)
                {
                    LevelImage.mainTexture = texture;
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void ResetAttackTimes()
    {
        AttackTimes.text = PVZ_XML_manager.getLanguageByName("@ActivityGateItem_TodayAttack", _maxAttackTime.ToString());
    }

    void UpdateLeftTimeHandle()
    {
        // With no attempts left and an lcc other than -1, every label is cleared each frame and
        // neither timer advances.
        if (leftChallengeTimes != -1 && leftChallengeTimes <= 0)
        {
            BackGround.enabled = false;
            AttackTimes.text = string.Empty;
            CdTimeLabel.text = string.Empty;
            if (DayLabel != null)
            {
                DayLabel.text = string.Empty;
            }
            return;
        }
        if (resetLeftTime > 0)
        {
            resetLeftTime -= Time.deltaTime;
            // Fires only on the frame the reset time crosses zero, because after that the check
            // above fails; unlimited attempts keep their counter hidden.
            if (resetLeftTime < 0 && leftChallengeTimes != -1)
            {
                ResetAttackTimes();
            }
        }
        if (cdTime > 0)
        {
            // cdTime can end slightly below zero; the rounding in DateFormat turns that into 0.
            cdTime -= Time.deltaTime;
        }
        // Convert.ToInt32 rounds, so 0.4 seconds left already counts as 0 and blanks the label.
        ActivityDungeonItem.DateFormat format = new ActivityDungeonItem.DateFormat(cdTime);
        if (format.Day > 0)
        {
            if (DayLabel != null)
            {
                DayLabel.text = PVZ_XML_manager.getLanguageByName("@ActivityGateItem_Day");
            }
            // Days are shown as a bare number at x -3, and DayLabel supplies the word.
            CdTimeLabel.text = "" + format.Day;
            ResetPostion(CdTimeLabel.transform, -3);
        }
        else if (format.Hour == 0 && format.Minute == 0 && format.second == 0)
        {
            CdTimeLabel.text = string.Empty;
            if (DayLabel != null)
            {
                DayLabel.text = string.Empty;
            }
        }
        else
        {
            if (DayLabel != null)
            {
                DayLabel.text = string.Empty;
            }
            ResetPostion(CdTimeLabel.transform, 5);
            // Each part is padded to two digits, so 3725 seconds shows as 01:02:05 at x 5.
            string clockText = string.Format("{0:D2}", format.Hour);
            clockText += ":" + string.Format("{0:D2}", format.Minute);
            clockText += ":" + string.Format("{0:D2}", format.second);
            CdTimeLabel.text = clockText;
        }
    }

    void ResetPostion(Transform tran, float xValue)
    {
        tran.localPosition = new Vector3(xValue, tran.localPosition.y, tran.localPosition.z);
    }

    void Update()
    {
        if (startUpdateTime)
        {
            UpdateLeftTimeHandle();
        }
    }
}
