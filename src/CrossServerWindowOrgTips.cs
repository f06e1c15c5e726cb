/*
 * Fills a tooltip with a name in one NGUI colour and a level in another.
 */
using UnityEngine;

public class CrossServerWindowOrgTips : pvz_monobase
{
    public UILabel name;
    public UILabel level;

    public void InitUI(string name,string level)
    {
        this.name.text = "[46EA0C]" + name;
        this.level.text = "[FFFFFF]" + level;
    }
}
