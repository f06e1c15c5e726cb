using UnityEngine;

/// <summary>
/// The quantity and confirm dialog (prefab "PVZ_Window_msgItemOption"): a message, an item name
/// and picture, and a count between a least and a most that Add_count and reduction_count step.
/// Button_sure sends message{DIALOG_YES, the dialog's id, the count} once to the father window,
/// the one given at opening or by a later SetFatherWindow, and closes the dialog.
/// </summary>
public class PVZ_Window_msgItemOption : NGUI_windowBase
{
    public UILabel messageboxlabel;
    public UILabel nameLabel;
    public UILabel countLabel;
    public UILabel priceLabel;
    public UITexture ico;
    public UIButton Add_count;
    public UIButton reduction_count;
    public UIButton Button_sure;
    public UIButton Button_cancel;
    [HideInInspector]
    public int countNow = 1;
    [HideInInspector]
    public string text_var_name = string.Empty;
    [HideInInspector]
    public int text_var_price = 0;
    private int countMax = 1;
    private int countMin = 1;
    private string activeID = string.Empty;

    /// <summary>
    /// The quantity form: the count starts at startCount and stays between minCount and maxCount.
    /// </summary>
    public void initPanle(string messageText, string itemName, int maxCount, int minCount, int startCount, Texture2D icoTexture, string activeId)
    {
        countMax = maxCount;
        countMin = minCount;
        countNow = Mathf.Clamp(startCount, minCount, Mathf.Max(minCount, maxCount));
        activeID = activeId;
        messageboxlabel.text = messageText;
        nameLabel.text = itemName ?? string.Empty;
        if (ico != null)
        {
            ico.mainTexture = icoTexture;
        }
        Add_count.gameObject.SetActive(true);
        reduction_count.gameObject.SetActive(true);
        countLabel.gameObject.SetActive(true);
        ShowCount();
    }

    /// <summary>
    /// The confirm form: no count to choose, the count is 1.
    /// </summary>
    public void initPanle(string messageText, string itemName, Texture2D icoTexture, string activeId)
    {
        initPanle(messageText, itemName, 1, 1, 1, icoTexture, activeId);
        Add_count.gameObject.SetActive(false);
        reduction_count.gameObject.SetActive(false);
        countLabel.gameObject.SetActive(false);
    }

    private void ShowCount()
    {
        countLabel.text = countNow.ToString();
        priceLabel.text = text_var_price > 0 ? (text_var_price * countNow).ToString() : string.Empty;
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "Add_count")
        {
            if (countNow < countMax)
            {
                countNow++;
                ShowCount();
                if (fatherWindow != null)
                {
                    fatherWindow.On_PVZItemOptionMessageBoxChange(countNow, activeID);
                }
            }
        }
        else if (gameObjName == "reduction_count")
        {
            if (countNow > countMin)
            {
                countNow--;
                ShowCount();
                if (fatherWindow != null)
                {
                    fatherWindow.On_PVZItemOptionMessageBoxChange(countNow, activeID);
                }
            }
        }
        else if (gameObjName == "Button_sure")
        {
            if (getState() == GUI_state.OnOver)
            {
                return;
            }
            // A father set after opening listens from now on, so the message reaches it once.
            if (fatherWindow != null && !listenerList.Contains(fatherWindow))
            {
                AddEventBody(fatherWindow);
            }
            message yes = new message();
            yes.MessageType = message_type.DIALOG_YES;
            yes.activeID = activeID;
            yes.otherMsg = countNow.ToString();
            callEvent(this, yes);
            hideWindow();
        }
        else if (gameObjName == "Button_cancel")
        {
            hideWindow();
        }
    }
}
