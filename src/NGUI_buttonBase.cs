using UnityEngine;

/// <summary>
/// Base for every button. NGUI sends OnClick to the button's collider; the click runs
/// DoClickEvent, whose base tells the father window's buttonEventBase the button's object name.
/// </summary>
public class NGUI_buttonBase : pvz_monobase
{
    [HideInInspector]
    public NGUI_windowBase fatherWindow = null;
    public UILabel textLabel;

    protected virtual void Start()
    {
        begin();
    }

    /// <summary>
    /// Without a father window set by setFatherWindow, the nearest window among the parents is the
    /// father.
    /// </summary>
    public virtual void begin()
    {
        if (fatherWindow == null)
        {
            for (Transform t = transform.parent; t != null && fatherWindow == null; t = t.parent)
            {
                fatherWindow = t.GetComponent<NGUI_windowBase>();
            }
        }
    }

    public void setFatherWindow(NGUI_windowBase window)
    {
        fatherWindow = window;
    }

    /// <summary>
    /// Tells the father window of the click; an override that does not call it keeps the click
    /// to itself.
    /// </summary>
    public virtual void DoClickEvent()
    {
        if (fatherWindow != null)
        {
            fatherWindow.buttonEventBase(gameObject.name);
        }
    }

    private void OnClick()
    {
        DoClickEvent();
    }
}
