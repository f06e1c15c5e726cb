// Stand-in for the Android sign-in/payment SDK bridge (Android_SDK_Manager): no SDK on this machine.
// sdkManager stays null and userId empty; verifyUrl is a setting the start sets; the SDK calls do
// nothing. Nothing is ever paid: the stand-in has no purchase.
using UnityEngine;

public class Android_SDK_Manager : MonoBehaviour
{
    /// <summary>The SDK object of the scene; null, as no SDK runs here.</summary>
    public static Android_SDK_Manager sdkManager;

    /// <summary>The signed-in user's id at the SDK.</summary>
    public static string userId = string.Empty;

    /// <summary>The URL (with its query) that checks a new player's nickname and face.</summary>
    public static string verifyUrl = string.Empty;

    public static void getGoodsList()
    {
    }

    public static void PPS_createRole()
    {
    }

    /// <summary>The SDK's extra pages (1 feedback, 2 forum).</summary>
    public static void Extends(int type)
    {
    }
}
