using UnityEngine;

/// <summary>
/// Holds the cave whose information a cave award box shows while pressed.
/// </summary>
public class PVZ_downInformation : MonoBehaviour
{
    public PVZ_Cave_info caveInfo;
}
