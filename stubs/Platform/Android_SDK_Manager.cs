// Stand-in for the Android sign-in/payment SDK bridge (Android_SDK_Manager): no SDK on this machine.
// sdkManager stays null; userId and verifyUrl are settings the start sets; the SDK calls are only
// recorded. Nothing is ever paid: the stand-in has no purchase, and a licence check would refuse.
using System.Collections.Generic;
using UnityEngine;

public class Android_SDK_Manager : MonoBehaviour
{
    /// <summary>The SDK object of the scene; null, as no SDK runs here.</summary>
    public static Android_SDK_Manager sdkManager;

    /// <summary>The signed-in user's id at the SDK.</summary>
    public static string userId = string.Empty;

    /// <summary>The URL (with its query) that checks a new player's nickname and face.</summary>
    public static string verifyUrl = string.Empty;

    /// <summary>The SDK calls made, in order ("getGoodsList", "PPS_createRole", "Extends 1").</summary>
    public static readonly List<string> calls = new List<string>();

    public static void getGoodsList()
    {
        calls.Add("getGoodsList");
    }

    public static void PPS_createRole()
    {
        calls.Add("PPS_createRole");
    }

    /// <summary>The SDK's extra pages (1 feedback, 2 forum).</summary>
    public static void Extends(int type)
    {
        calls.Add("Extends " + type);
    }
}
