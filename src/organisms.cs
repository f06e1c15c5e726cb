/// <summary>
/// One plant of a cross-server team: its organism id and quality.
/// </summary>
public class organisms
{
    public string organisms_id;
    public string quality_id;
}
