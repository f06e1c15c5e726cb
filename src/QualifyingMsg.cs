/// <summary>
/// The serverbattle message reply; the message window reads none of its fields.
/// </summary>
public class QualifyingMsg
{
}
