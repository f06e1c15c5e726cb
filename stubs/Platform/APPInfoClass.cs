// Stand-in for the app-info plugin's record (APPInfoClass): the app's version.
public class APPInfoClass
{
    public string version = typeof(APPInfoClass).Assembly.GetName().Version.ToString();
}
