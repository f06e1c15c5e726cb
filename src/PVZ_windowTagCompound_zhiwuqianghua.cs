using System.Collections.Generic;

/// <summary>
/// The strengthen tab of the compound window; its buttons hold the skills that items teach, and
/// the strengthen result reads the first one.
/// </summary>
public class PVZ_windowTagCompound_zhiwuqianghua : NGUI_windowBase
{
    public List<PVZ_buttonQianghua> buttons;
}
