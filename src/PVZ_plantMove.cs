using UnityEngine;

/// <summary>
/// The plant that follows the pointer while a garden card is dragged; its base sprite shows
/// whether the cell below can take the plant (green) or not (red), one or two cells wide.
/// </summary>
public class PVZ_plantMove : MonoBehaviour
{
    public UISprite buttom;
    public UITexture ico;
    private PVZ_organisms_info info;

    public void set_info(PVZ_organisms_info info)
    {
        this.info = info;
    }

    /// <summary>
    /// Shows the plant's icon over a base as wide as the plant.
    /// </summary>
    public void creatMove()
    {
        ico.mainTexture = Resources.Load("PVZ/texture/org_ico/" + info.Get_img_id()) as Texture;
        buttom.spriteName = info.Get_width() == 2 ? "greenx2" : "green";
    }
}
