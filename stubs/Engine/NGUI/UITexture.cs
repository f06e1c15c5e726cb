// Stand-in for NGUI's UITexture: a widget that keeps its texture and material.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Material mMat;
    [SerializeField] Texture mTex;

    // A texture widget always has a material, as in a prefab; one is made when none was given.
    public Material material
    {
        get { if (mMat == null) { mMat = new Material(Shader.Find("Unlit/Transparent Colored")); if (mTex != null) mMat.mainTexture = mTex; } return mMat; }
        set { mMat = value; MarkAsChanged(); }
    }

    public Texture mainTexture
    {
        get { return mMat != null ? mMat.mainTexture : mTex; }
        set { mTex = value; if (mMat != null) mMat.mainTexture = value; MarkAsChanged(); }
    }
}
