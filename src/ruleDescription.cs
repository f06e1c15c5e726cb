/// <summary>
/// The sign-up rules: whether the player signed up, the lowest level, the end of sign-up, the
/// start of qualifying and the seconds of sign-up left.
/// </summary>
public class ruleDescription
{
    public string isSignUp;
    public string registrationLowestLevel;
    public string registrationEndTime;
    public string qualifyingStartTime;
    public string registrationTimeRemaining;
}
