/*
 * Fills an activity's header. The time label is a localized prefix followed by the start and end
 * strings. A status code then picks either a localized text label or a sprite as the state
 * indicator.
 */
using UnityEngine;

public class ActivityTimeStateManager : pvz_monobase
{
    public UILabel TimeLabel;

    public UILabel ActivityStateLabel;

    public UISprite ActivityStateSprite;

    public void InitUI(string start, string end, string status)
    {
        // The start and end strings are joined unchanged with "--", so start "A" and end "B" give
        // the prefix followed by "A--B".
        TimeLabel.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB01") + start + "--" + end;

        



        // Codes "0", "1" and "3" hide the sprite and show the label, each with its own localized
        // text. Code "2" shows only the sprite. Any other code touches neither object, so they
        // keep whatever state an earlier call left.
        switch (status)
        {
            case "0":

                ActivityStateSprite.gameObject.SetActive(false);
                ActivityStateLabel.gameObject.SetActive(true);
                ActivityStateLabel.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral04");

                break;
            case "1":
                ActivityStateSprite.gameObject.SetActive(false);
                ActivityStateLabel.gameObject.SetActive(true);
                ActivityStateLabel.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral05");
                break;
            case "2":
                ActivityStateSprite.gameObject.SetActive(true);
                ActivityStateLabel.gameObject.SetActive(false);
                break;
            case "3":
                ActivityStateSprite.gameObject.SetActive(false);
                ActivityStateLabel.gameObject.SetActive(true);
                ActivityStateLabel.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral06");
                break;
            default:
                break;
        }
    }
}
