/// <summary>
/// The current task: its duty code and status ("0" not done yet).
/// </summary>
public class PVZ_taskClass
{
    public string duty_code = string.Empty;
    public string status = string.Empty;
}
