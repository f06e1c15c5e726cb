using UnityEngine;

/// <summary>
/// A one-line error message window (prefab "PVZ_messagebox_lineError").
/// </summary>
public class PVZ_messagebox_errorLine : NGUI_windowBase
{
    public UILabel errorLabel;

    public void startError(string text)
    {
        errorLabel.text = text;
    }
}
