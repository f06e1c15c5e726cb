/// <summary>
/// Asks for the shop lists: the item shop (request 19) and the second shop list (request 23);
/// the window gets the reply in its Event_NetMessage.
/// </summary>
public class PVZ_wareStoreManager
{
    public static void SendupdateStoreRequie(NGUI_windowBase window)
    {
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNodeFromXML(window, 19));
        PVZ_networkManager.beginNetNodeList();
    }

    public static void SendupdateStoreRequie2(NGUI_windowBase window)
    {
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNodeFromXML(window, 23));
        PVZ_networkManager.beginNetNodeList();
    }
}
