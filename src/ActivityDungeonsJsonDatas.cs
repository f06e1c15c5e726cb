using UnityEngine;
using System.Collections.Generic;

public class ActiveFuBenInfoJsonDatas 
{
    /// <summary>
    /// Top-level list of events as returned by the server; every field is a string.
    /// </summary>
    public List<ActivityFubenInfoJsonData> datas;
}

public class ActivityFubenInfoJsonData
{
    public string id;//活动副本ID
    public string count;//活动副本的挑战次数
    public string st;//起始时间
    public string et;//结束时间
    public string ds;//活动副本的描述
    public string img_id;//活动副本图片名称
    public string copy_name;//活动副本名第
    public string state;//活动副本的当前状态
    public string now;//当前时间
}
