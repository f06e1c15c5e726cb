/*
 * A tip window that opens on the half of the screen opposite a given point; SetPosition stores
 * that spot and begin copies it into beginPosition before the base opening runs.
 */
using UnityEngine;

public class NGUI_WindowTipsBase : NGUI_windowBase
{
    private Vector2 beginPos;

    public virtual void InitUI(object message)
    {
    }
    protected override void begin()
    {
        beginPosition = beginPos;
        base.begin();
    }
    public virtual void SetPosition(Vector3 pos)
    {
        // Example: with a screen width of 1000, x = 300 gives (750, -0.5 × height).
        if (pos.x < 0.5 * Screen.width)
        {
            pos = new Vector3(0.75f * Screen.width, -0.5f * Screen.height, 0);
        }
        else
        {
            pos = new Vector3(0.25f * Screen.width, -0.5f * Screen.height, 0);
        }
        this.beginPos = new Vector2(pos.x, pos.y);
    }
}
