// Stand-in for the app-info plugin (APPInfoClassManager): the app's version is this build's
// assembly version.
public class APPInfoClassManager
{
    public static APPInfoClass appInfo = new APPInfoClass();
}
