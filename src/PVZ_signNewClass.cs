/// <summary>
/// The sign-in reply that the sign-in window takes.
/// </summary>
public class PVZ_signNewClass
{
}
