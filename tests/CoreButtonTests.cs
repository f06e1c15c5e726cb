// core.buttons: a click reaches DoClickEvent and the window's buttonEventBase; tips show while a
// button is held; a button blinks; a button off takes its disabled colour; GetNGUIPart.
using UnityEngine;
using Xunit;

public class CoreButtonTests : GameTest
{
    /// <summary>
    /// The short wait lets the window finish its first frame before the test clicks into it.
    /// </summary>
    private RecordingWindow OpenWindow()
    {
        Run("open RecordingWindow", "wait 0.1");
        return Window<RecordingWindow>("RecordingWindow");
    }

    [Fact]
    public void ClickRunsTheButtonThenItsWindow()
    {
        RecordingWindow window = OpenWindow();

        // The option button opens the options window with this window as its father, and this
        // click is not recorded in window.clicks.
        Run("click RecordingWindow/ButtonOption", "wait 0.1");
        NGUI_windowOption option = Window<NGUI_windowOption>("NGUI_windowOption");
        Assert.Same(window, option.GetFatherWindow());
        Assert.Empty(window.clicks);

        Run("click RecordingWindow/ButtonTips", "click RecordingWindow/Attack");
        Assert.Equal(new[] { "ButtonTips", "Attack" }, window.clicks);
        // A path naming no open window is reported as "nothing to click" rather than throwing.
        Assert.Contains("nothing to click", Run("click Nowhere/Attack"));
    }

    [Fact]
    public void HeldButtonShowsItsTipUntilReleased()
    {
        RecordingWindow window = OpenWindow();
        window.ButtonTips.WindowTipsName = "NGUI_WindowTipsBase";

        // After 0.05 s of holding, no tip exists yet; by 0.15 s it has opened, so the delay lies
        // between the two.
        Run("press RecordingWindow/ButtonTips", "wait 0.05");
        Assert.Null(window.ButtonTips.Tips);
        Run("wait 0.1");
        NGUI_WindowTipsBase tip = window.ButtonTips.Tips;
        Assert.True(window.ButtonTips.IsShowTips);
        Run("wait 0.1");
        // The tip sits at three quarters of the screen width and minus half the screen height.
        Assert.Equal(new Vector2(0.75f * UnityEngine.Screen.width, -0.5f * UnityEngine.Screen.height), (Vector2)tip.transform.localPosition);
        Assert.Same(window, tip.GetFatherWindow());

        Run("release RecordingWindow/ButtonTips", "wait 0.2");
        Assert.True(tip == null);
        Assert.False(window.ButtonTips.IsShowTips);

        // A release while the window is closing ends the hold too: no tip opens again.
        window.windowAnim = GUI_anim_class.ScaleOutBack;
        Run("press RecordingWindow/ButtonTips", "wait 0.2");
        window.hideWindow();
        Run("release RecordingWindow/ButtonTips", "wait 0.5");
        Assert.True(window.ButtonTips.Tips == null);
        Assert.DoesNotContain("NGUI_WindowTipsBase", Run("show"));
    }

    [Fact]
    public void BlinkingButtonPingPongsThenReturnsToItsColour()
    {
        RecordingWindow window = OpenWindow();
        NGUI_canBlinkButton button = window.ButtonBlink;
        button.flareFrom = Color.red;
        button.flareTo = Color.blue;

        // Setting isFlare starts a PingPong tween. After 0.25 s the colour has left red, and it is
        // still running 1 s later.
        button.isFlare = true;
        TweenColor tween = button.tweenTarget.GetComponent<TweenColor>();
        Assert.Equal(UITweener.Style.PingPong, tween.style);
        Run("wait 0.25");
        Assert.NotEqual(Color.red, tween.color);
        Run("wait 1");
        Assert.True(tween.enabled);

        // Turning isFlare off brings the colour back to defaultColor and stops the tween.
        button.isFlare = false;
        Run("wait 1");
        Assert.Equal(button.defaultColor, tween.color);
        Assert.False(tween.enabled);
    }

    [Fact]
    public void ButtonWithItsColliderOffTakesItsDisabledColour()
    {
        RecordingWindow window = OpenWindow();
        UIButton button = window.ButtonPlain;

        // A disabled button tweens to disabledColor within 0.3 s, refuses clicks, and is listed as
        // "[button off]".
        button.isEnabled = false;
        Run("wait 0.3");
        Assert.Equal(button.disabledColor, button.tweenTarget.GetComponent<TweenColor>().color);
        Assert.Contains("nothing to click", Run("click RecordingWindow/ButtonPlain"));
        Assert.Contains("ButtonPlain [button off]", Run("show RecordingWindow"));

        // GetNGUIPart finds the component by the child's name under the given transform.
        Assert.Same(button, UnityUtilty.GetNGUIPart<UIButton>(window.transform, "ButtonPlain"));
    }
}
