// Stand-in for the app-store review check (AppleGenuineManager): the app is never under review here.
public class AppleGenuineManager
{
    public static bool isReviewingByApple()
    {
        return false;
    }
}
