/*
 * Shows one opened activity dungeon entry: its background, name, description and remaining
 * challenge count, with a countdown to the activity's end that runs every frame.
 * SetOpenedActiveItem fills the labels and starts the countdown. For activity ids "1" and "2" it
 * also installs a click handler that sends a server request through RequestActivityInfor, with the
 * parent window receiving the reply. The request's node ID is the parsed activity id, and the
 * parent uses that ID to choose the next window. DoClickEvent records the clicked object's name in
 * a static field that all items share.
 */
using System;
using UnityEngine;

public class ActivityDungeonItem : NGUI_buttonBase
{
    public UISprite ActiveItemBg;
    public UILabel ActiveName;
    public UILabel ActiveChallengeLeftTimes;
    public UILabel ActiveDiscribe;
    public UILabel ActiveLeftTimeValue;
    public bool IsActivityTimeOut()
    {
        return false;
    }

    /// <summary>
    /// Appends "&amp;par[]=value" for each non-empty entry, so {"2","1"} gives
    /// "&amp;par[]=2&amp;par[]=1". It then clears any queued nodes so that only this request is
    /// sent, and queues the request with the father window as the receiver of the reply.
    /// </summary>
    private void RequestActivityInfor(string partName,string requestMethodName,string[] par,int id,bool isFullScreen)
    {
        PVZ_networkManager.CleanNetNodeList();

        string subUrl = string.Empty;
        for (int i = 0; i < par.Length; i++)
        {
            if (!String.IsNullOrEmpty(par[i]))
            {
                subUrl += "&par[]=";
                subUrl += par[i];
            }
        }
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + partName + subUrl + "&a=" + requestMethodName + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, requestMethodName, id, url));
        PVZ_networkManager.setFullScreentLoading(isFullScreen);
        PVZ_networkManager.beginNetNodeList();
    }

    private void RequestGetAllChaptersInfo(string id)
    {
        string[] par = new string[] { id };
        RequestActivityInfor("active","getCopyAllChapters",par,int.Parse(id),false);
    }

    private void RequestGetAllLevels(string id,string cid)
    {
        string[] par = new string[] { id ,cid};
        RequestActivityInfor("active", "getAllLevels", par, int.Parse(id), false);
    }

    private double leftTime = 0;
    private bool startUpdateTime = false;

    public void SetOpenedActiveItem(ActivityFubenInfoJsonData activityFubenInfo,NGUI_windowBase fatherWin)
    {
        ActiveItemBg.spriteName = activityFubenInfo.img_id;
        ActiveDiscribe.text = activityFubenInfo.ds;
        ActiveName.text = activityFubenInfo.copy_name;
        ActiveChallengeLeftTimes.text = activityFubenInfo.count;
        // Remaining seconds are the end time minus the server's current time, so et 1000 and now
        // 400 give 600. Convert.ToInt32 throws if either value is not numeric. A result that is
        // already negative means the countdown label is never written.
        leftTime = Convert.ToInt32(activityFubenInfo.et) - Convert.ToInt32(activityFubenInfo.now);
        startUpdateTime = true;
        setFatherWindow(fatherWin);
        // Only ids "1" and "2" get a request handler. ResourceReady is cleared before the request,
        // and the parent window sets it back.
        switch (activityFubenInfo.id)
        {
            case "1":
                {
                    UIEventListener.Get(base.gameObject).onClick = delegate(GameObject go)
                    {
                        PVZ_networkManager.ResourceReady = false;
                        RequestGetAllChaptersInfo(activityFubenInfo.id);
                    };
                }
                break;
            case "2":
                {
                    UIEventListener.Get(base.gameObject).onClick = delegate(GameObject go)
                    {
                        PVZ_networkManager.ResourceReady = false;
                        RequestGetAllLevels(activityFubenInfo.id, "1");
                    };
                }
                break;
        }
        
    }

    private void UpdateLeftTimeHandle()
    {
        // After the value is clamped to 0 below, this check still passes every frame, so the label
        // keeps showing 0:0:0.
        if (leftTime < 0)
        {
            return;
        }
        leftTime -= Time.deltaTime;
        if (leftTime < 0)
        {
            leftTime = 0;
        }
        DateFormat format = new DateFormat(leftTime);
        if (format.Day > 0)
        {
            ActiveLeftTimeValue.text = format.Day + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChoose_day");
        }
        else
        {
            // Parts are not zero-padded: 3725 seconds shows as 1:2:5.
            ActiveLeftTimeValue.text = string.Format("{0}:{1}:{2}", format.Hour, format.Minute, format.second);
        }
    }

    private void Update()
    {
        if (startUpdateTime)
        {
            UpdateLeftTimeHandle();
        }
    }

    public class DateFormat
    {
        public int Day;
        public int Hour;
        public int Minute;
        public int second;
        public DateFormat(double seconds)
        {
            // Convert.ToInt32 rounds to the nearest integer. Hour counts all whole hours, not the
            // hours within the day: 90061 gives Day 1, Hour 25, Minute 1, second 1. Callers show
            // Hour only when Day is 0.
            int total = Convert.ToInt32(seconds);
            Day = total / (24 * 60 * 60);
            Hour = total / 3600;
            Minute = (total - Hour * 60*60) / 60;
            second = total - Hour * 60 * 60 - Minute * 60;
        }
    }

    public static string name = null;
    public static string Getname()
    {
        return name;
    }

    public static void Setname(string newName)
    {
        name = newName;
    }
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        Setname(this.gameObject.name);
    }
}
