using UnityEngine;

/// <summary>
/// The window offered when the player already holds the territory's challenge item.
/// </summary>
public class PVZ_windowAddTerritoryChallengeTimes : NGUI_windowBase
{
    public void InitAddChallengeTimes()
    {
    }
}
