/// <summary>
/// The qualifyingReward reply; the award window reads none of its fields.
/// </summary>
public class QualifyingReward
{
}
