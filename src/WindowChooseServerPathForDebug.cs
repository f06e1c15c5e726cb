/*
 * NGUI window for choosing the game server address. The text input holds a host part and the popup
 * list an entry appended to it, and resultUrl and hostCode derive a URL and a host prefix from
 * them. begin wires the popup callback and restores the last saved choice from PlayerPrefs.
 * SetSerPath pushes the result into PVZ_networkManager and saves it.
 */
using UnityEngine;

public class WindowChooseServerPathForDebug :NGUI_windowBase
{
    public static WindowChooseServerPathForDebug instance;
    public UIInput input;
    public UIPopupList popupList;

    string hostKey = "data1";
    string entryKey = "data2";
    public string resultUrl
    {
        get
        {
            return "http://" + urlBody;
        }
    }
    public string urlBody
    {
        get
        {
            string uiList_data = (  (popupList.selection).Trim());
            return input.text + uiList_data;
        }
    }

    public string hostCode
    {
        get{
            // Input "abc" with selection ".server-a.example/x" gives urlBody
            // "abc.server-a.example/x" and hostCode "abc". The three suffixes are tried in order,
            // and no match yields an empty string.
            if (urlBody.Contains(".server-a.example"))
            {
                int index = urlBody.LastIndexOf(".server-a.example");
               return  urlBody.Substring(0, index);
            }
            else if (urlBody.Contains(".server-b.example"))
            {
                int index = urlBody.LastIndexOf(".server-b.example");
                return urlBody.Substring(0, index);
            }else if (urlBody.Contains(".server-c.example"))
            {
                int index = urlBody.LastIndexOf(".server-c.example");
                return urlBody.Substring(0, index);
            }
            return string.Empty;
        }
    }

    protected override void begin(){
        base.begin();
        instance =this;
        popupList.onSelectionChange = OnSelectionChange;
        // Applies the current selection once so the input's visibility matches it before saved
        // values are loaded.
        OnSelectionChange(popupList.selection);

        LoadData();
    }

    void SaveData()
    {
        PlayerPrefs.SetString(hostKey, input.text);
        PlayerPrefs.SetString(entryKey, popupList.selection);
    }

    void LoadData()
    {
        string savedHost = PlayerPrefs.GetString(hostKey);
        // Blank saved values are ignored, leaving the current input and selection.
        if (savedHost.Trim() != string.Empty)
        {
            input.text = savedHost;
        }

        string savedEntry = PlayerPrefs.GetString(entryKey);
        if (savedEntry.Trim() != string.Empty)
        {
            popupList.selection = savedEntry;
        }
    }

    public bool SetSerPath()
    {
        bool isSave = false;
        // && binds tighter than ||. Saving happens when the selection does not start with '.', or
        // when it does and the host input is not blank.
        if (popupList.selection[0] == '.' && input.text.Trim() != string.Empty || popupList.selection[0] != '.'){
            isSave = true;
        }
        // The network path and host code are set even when nothing is saved.
        PVZ_networkManager.ServerPath = resultUrl;
        PVZ_networkManager.hostCode = hostCode;
        if (isSave)
        {
            SaveData();
        }
        return isSave;
    }

    protected override void Update()
    {
        base.Update();
    }

    void OnSelectionChange(string item)
    {
        // An entry starting with '.' shows the host input. Any other entry clears and hides it, so
        // urlBody becomes the entry alone.
        if (item[0] == '.')
        {
            input.gameObject.SetActive(true);
        }
        else
        {
            input.text = string.Empty;
            input.gameObject.SetActive(false);
        }
    }
}
