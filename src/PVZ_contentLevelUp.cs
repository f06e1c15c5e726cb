using UnityEngine;

/// <summary>
/// The list of the level-up window: one PVZ_buttonLevelUpPlant row a plant, kept in the window's
/// buttonlist.
/// </summary>
public class PVZ_contentLevelUp : MonoBehaviour
{
    public PVZ_windowLevelUp fatherWindow;

    /// <summary>
    /// Replaces the rows with count new ones, numbered from 0.
    /// </summary>
    public void init(int count)
    {
        foreach (PVZ_buttonLevelUpPlant old in fatherWindow.buttonlist)
        {
            Destroy(old.gameObject);
        }
        fatherWindow.buttonlist.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject row = Instantiate(Resources.Load("PVZ_buttonLevelUpPlant")) as GameObject;
            row.name = "plant" + i;
            row.transform.parent = transform;
            row.transform.localScale = Vector3.one;
            PVZ_buttonLevelUpPlant button = row.GetComponent<PVZ_buttonLevelUpPlant>();
            button.index = i;
            button.setFatherWindow(fatherWindow);
            fatherWindow.buttonlist.Add(button);
        }
    }

    public void showAllButton()
    {
        gameObject.SetActive(true);
    }

    public void hideAllButton()
    {
        gameObject.SetActive(false);
    }
}
