// Stand-in for NGUI's NGUIDebug: writes log lines to standard output.
public static class NGUIDebug
{
    public static void Log(string text) { System.Console.WriteLine(text); }
}
