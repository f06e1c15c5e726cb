/// <summary>
/// A reply read by PVZ_XML_manager.ExReturnData: whether the server accepted the request, and the
/// reply's data (the error text when it did not).
/// </summary>
public class returnData
{
    public bool response;
    public string data;
}
