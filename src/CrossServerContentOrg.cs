using UnityEngine;

/// <summary>
/// One plant of a player's team in the guess window: its icon and quality frame.
/// </summary>
public class CrossServerContentOrg : pvz_monobase
{
    public UITexture ico;
    public UISprite quality;

    private CrossServerWindowGuess fatherWindow;

    public void InitUI(organisms org)
    {
        ico.material = new Material(ico.material);
        ico.material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(org.organisms_id)).Get_img_id()) as Texture2D;
        quality.spriteName = "quality_" + org.quality_id;
    }

    public void SetFatherWindow(CrossServerWindowGuess window)
    {
        fatherWindow = window;
    }
}
