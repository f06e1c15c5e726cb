// core.windows: windows open with each animation, take their depth, link to their father and
// close, hidden or destroyed.
using UnityEngine;
using Xunit;

public class CoreWindowTests : GameTest
{
    [Theory]
    [InlineData(GUI_anim_class.None)]
    [InlineData(GUI_anim_class.OutBounce)]
    [InlineData(GUI_anim_class.LineDownBack)]
    [InlineData(GUI_anim_class.ScaleOutBack)]
    [InlineData(GUI_anim_class.AlphaInOut)]
    public void WindowOpensThroughItsAnimation(GUI_anim_class anim)
    {
        // The window is opened but stays unshown until the next frame, so setting anim and
        // beginPosition here still takes effect.
        Run("open PVZ_JewelMineHelpTipsWindow");
        PVZ_JewelMineHelpTipsWindow window = Window<PVZ_JewelMineHelpTipsWindow>("PVZ_JewelMineHelpTipsWindow");
        window.windowAnim = anim;
        window.beginPosition = new Vector2(10, 20);
        Assert.False(window.GetComponent<UIPanel>().enabled);

        Engine.Frame();
        Assert.True(window.GetComponent<UIPanel>().enabled);
        // Only None goes straight to normal; every other animation is still in Onstart after the
        // first frame.
        Assert.Equal(anim == GUI_anim_class.None ? GUI_state.normal : GUI_state.Onstart, window.getState());

        Run("wait 0.5");
        Assert.Equal(GUI_state.normal, window.getState());
        Assert.Equal(1f, window.GetComponent<UIPanel>().alpha);
        // The window ends at beginPosition, with its depth as z.
        Assert.Equal(new Vector3(10, 20, window.Depth), window.transform.localPosition);
        // No iTween component is left on the window once the animation has finished.
        Assert.Empty(window.GetComponents<iTween>());
        Assert.Contains("PVZ_JewelMineHelpTipsWindow", Run("show"));
    }

    [Fact]
    public void ChildWindowGoesAboveItsFatherAndSendsItMessages()
    {
        Run("open RecordingWindow", "wait 0.1");
        RecordingWindow father = Window<RecordingWindow>("RecordingWindow");
        PVZ_JewelMineHelpTipsWindow child = NGUI_manager.openWindow("PVZ_JewelMineHelpTipsWindow", father).GetComponent<PVZ_JewelMineHelpTipsWindow>();
        Run("wait 0.1");

        // A child opened with a father is placed one depth above it.
        Assert.Equal(father.Depth + 1, child.Depth);
        Assert.Same(father, child.GetFatherWindow());
        // callEvent on the child is delivered to the father's events.
        child.callEvent(child, new message { MessageType = message_type.DIALOG_YES, activeID = "buy", otherMsg = "3" });
        Assert.Equal("3", Assert.Single(father.events).otherMsg);

        child.hideWindow();
        Assert.False(child.gameObject.activeSelf);
        // Hiding the child takes it off the father's announcer, so a later callEvent no longer
        // reaches the father.
        Assert.Empty(father.announcer);
        child.callEvent(child, new message());
        Assert.Single(father.events);
    }

    [Fact]
    public void ClosingAnimatesThenHidesOrDestroys()
    {
        Run("open PVZ_JewelMineHelpTipsWindow", "open RecordingWindow", "wait 0.1");
        PVZ_JewelMineHelpTipsWindow kept = Window<PVZ_JewelMineHelpTipsWindow>("PVZ_JewelMineHelpTipsWindow");
        RecordingWindow destroyed = Window<RecordingWindow>("RecordingWindow");
        kept.windowAnim = GUI_anim_class.ScaleOutBack;
        // A dark background without a tween closes too.
        kept.darkBackGround = true;
        destroyed.DestroyWhenClose = true;

        kept.hideWindow();
        // A second hideWindow while already closing changes nothing; the state stays OnOver.
        kept.hideWindow();
        Assert.Equal(GUI_state.OnOver, kept.getState());
        // With a 0.5 s delay, the window still exists at 0.4 s and is destroyed by 0.6 s.
        destroyed.hideWindow(0.5f);
        Run("wait 0.4");
        Assert.False(kept.gameObject.activeSelf);
        Assert.Equal(GUI_state.NeverStart, kept.getState());
        Assert.True(destroyed != null);
        Run("wait 0.2");
        Assert.True(destroyed == null);

        // Opening again reuses the hidden instance rather than making a new one.
        Run("open PVZ_JewelMineHelpTipsWindow", "wait 0.5");
        Assert.Same(kept, Window<PVZ_JewelMineHelpTipsWindow>("PVZ_JewelMineHelpTipsWindow"));
        Assert.Equal(GUI_state.normal, kept.getState());
    }
}
