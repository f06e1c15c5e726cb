// Stand-in for NGUI's UIInput: a text field that keeps its text, shows it on its label and submits it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    // Receives functionName(text) on submit; the input's own object when none is set.
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    [SerializeField] string mText = "";

    public virtual string text
    {
        get { return mText; }
        set { mText = value ?? ""; if (label != null) label.text = mText; }
    }

    // Host helper: the player typed text and pressed enter.
    public void Submit(string typed)
    {
        text = typed;
        GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
        if (!string.IsNullOrEmpty(functionName))
            receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
    }
}
