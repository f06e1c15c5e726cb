/// <summary>
/// A plant's skill as the windows show it: name, grade and description of its each_skill.
/// </summary>
public class skill_ctrl
{
    public each_skill skill;

    public skill_ctrl(each_skill skill)
    {
        this.skill = skill;
    }

    public string name
    {
        get { return skill.name; }
    }

    public string grade
    {
        get { return skill.grade; }
    }

    public string describe
    {
        get { return skill.describe; }
    }
}
