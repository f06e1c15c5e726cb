/// <summary>
/// A skill button of the strengthen tab; it holds the skill that its item teaches.
/// </summary>
public class PVZ_buttonQianghua : NGUI_buttonBase
{
    public skill_ctrl skillctrl;
}
