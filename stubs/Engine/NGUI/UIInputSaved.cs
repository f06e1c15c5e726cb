// Stand-in for NGUI's UIInputSaved: an input whose text is kept in PlayerPrefs under playerPrefsField.
using UnityEngine;

public class UIInputSaved : UIInput
{
    public string playerPrefsField;

    void Start()
    {
        if (string.IsNullOrEmpty(playerPrefsField)) return;
        string saved = PlayerPrefs.GetString(playerPrefsField);
        if (!string.IsNullOrEmpty(saved)) base.text = saved;
    }

    public override string text
    {
        get { return base.text; }
        set
        {
            base.text = value;
            if (!string.IsNullOrEmpty(playerPrefsField)) PlayerPrefs.SetString(playerPrefsField, base.text);
        }
    }
}
