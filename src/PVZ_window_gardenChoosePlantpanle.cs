using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The panel of plant cards under the garden: one card a warehouse plant, to be tapped or
/// dragged onto the garden. The garden's add replies (404 "add_garden") come back here.
/// </summary>
public class PVZ_window_gardenChoosePlantpanle : NGUI_windowBase
{
    public Transform root;
    [HideInInspector]
    public PVZ_window_garden win_garden;

    private const float cardWidth = 120f;

    protected override void begin()
    {
        base.begin();
        win_garden = transform.parent.FindChild("PVZ_window_garden").GetComponent<PVZ_window_garden>();
        initCards();
    }

    /// <summary>
    /// Makes the cards "card0", "card1"... in a row under root, one for each plant of the
    /// warehouse.
    /// </summary>
    private void initCards()
    {
        foreach (Transform old in root)
        {
            Destroy(old.gameObject);
        }
        List<PVZ_organisms_info> orgs = pvz_wareHouseManager.getOrgList();
        for (int i = 0; i < orgs.Count; i++)
        {
            GameObject card = Instantiate(Resources.Load("PVZ_button_garden_chooseplant")) as GameObject;
            card.name = "card" + i;
            card.transform.parent = root;
            card.transform.localScale = Vector3.one;
            card.transform.localPosition = new Vector3(i * cardWidth, 0f, 0f);
            card.AddComponent<UIDragPanelContents>();
            PVZ_button_garden_chooseplant button = card.GetComponent<PVZ_button_garden_chooseplant>();
            button.setFatherWindow(this);
            button.info = orgs[i];
            button.plantLV.text = "Lv:" + orgs[i].Get_Grade();
            button.ico.mainTexture = Resources.Load("PVZ/texture/org_ico/" + orgs[i].Get_img_id()) as Texture;
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        if (netNode.ID == 404 && netNode.description == "add_garden")
        {
            checkReturnData(netNode);
        }
    }
}
