/// <summary>
/// How a window takes its depth: Normal windows go above every open window.
/// </summary>
public enum window_depth_type
{
    Normal
}
