using UnityEngine;

/// <summary>
/// The script at the root of a plant or monster model: the plant it shows, whether it is shown
/// as an icon rather than a battle unit, and the box its click collider takes.
/// </summary>
public class PVZ_organisms_ctrl : pvz_monobase
{
    public bool isIco = false;
    public Vector3 colliderCenter = Vector3.zero;
    public Vector3 colliderSide = Vector3.one;
    private PVZ_organisms_info fatherInfo;

    public void SetfatherInfo(PVZ_organisms_info info)
    {
        fatherInfo = info;
    }
}
