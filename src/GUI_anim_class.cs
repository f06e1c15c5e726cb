/// <summary>
/// How a window opens and closes: at once, sliding down with a bounce, sliding down past its place
/// and back, growing from half size, or fading in.
/// </summary>
public enum GUI_anim_class
{
    None,
    OutBounce,
    LineDownBack,
    ScaleOutBack,
    AlphaInOut
}
