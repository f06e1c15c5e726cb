/*
 * Points an asset bundle request at a bundle file shipped with the app, where other tools use a
 * written template text file. The public constructor stores the bundle name and substrings, then
 * Init calls the overridden GetFileName to build a path for the current platform. Reset and
 * Destroy do nothing, so no file is written before use or deleted on quit.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundlesDebugTool : DebugTool
{
    private string mBundleName = string.Empty;
    private AssetBundlesDebugTool(string n, string u):base(string.Empty,string.Empty){ }
	public AssetBundlesDebugTool(string bundleName, string uc1, string uc2)
    {
        mUniCode = new List<string>();
        mDataTemplate = string.Empty;
        
        mUniCode.Add(uc1);
        mUniCode.Add(uc2);
        mBundleName = bundleName;

        // mBundleName must already be assigned here, because Init runs GetFileName, which builds
        // the path from it.
        Init();
    }

    protected override string GetFileName()
    {
        string _fileName = string.Empty;

        if ( Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsEditor )
        {
            // Bundle name "cel" gives dataPath + "/StreamingAssets/android_cel.unity3d"; both
            // editors read the Android bundle.
            _fileName = Application.dataPath + "/StreamingAssets/" + "android_" + mBundleName + ".unity3d";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            _fileName = "jar:file://" + Application.dataPath + "!/assets/" + "android_" + mBundleName + ".unity3d";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer )
        {
            _fileName = Application.dataPath + "/Raw/" + "ios_" + mBundleName + ".unity3d";
        }
        else
        {
            // Any other platform leaves the name empty, so getURL returns just the scheme prefix.
            Debug.LogError("has err.");
        }

        return _fileName;
    }

    public override void Reset()
    {
    }

    public override void Destroy()
    {
    }
}
