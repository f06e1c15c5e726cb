using UnityEngine;

/// <summary>
/// The prompt window offered when the player already holds the arena's challenge item.
/// </summary>
public class PVZ_promptWindow : NGUI_windowBase
{
    public void InitUI()
    {
    }
}
