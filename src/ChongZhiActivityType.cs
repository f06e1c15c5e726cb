/// <summary>
/// The top-up activities of the celebration bar. Each name is also the name of its button and of
/// its background sprite.
/// </summary>
public enum ChongZhiActivityType
{
    ContinueLogin,
    GroupBuying,
    FirstReward,
    bigwheelicon
}
