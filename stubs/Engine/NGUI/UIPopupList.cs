// Stand-in for NGUI's UIPopupList: a drop-down list that keeps its items and reports a new selection.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public List<string> items = new List<string>();
    public UILabel textLabel;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public OnSelectionChange onSelectionChange;

    [SerializeField] string mSelection = "";

    // Setting a different item shows it on textLabel and notifies the delegate and eventReceiver.
    public string selection
    {
        get { return mSelection; }
        set
        {
            if (value == null || value == mSelection) return;
            mSelection = value;
            if (textLabel != null) textLabel.text = value;
            if (onSelectionChange != null) onSelectionChange(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelection) && items.Count > 0) selection = items[0];
    }
}
