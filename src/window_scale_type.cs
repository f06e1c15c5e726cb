/// <summary>
/// A window's scale kind. No kind is named by the windows yet.
/// </summary>
public enum window_scale_type
{
}
