/*
 * Applies the texture held in SkinSave to train renderers. LoadSkinnedMesh sets material slot 1 of
 * train3, and LoadSkin sets the shared material of each renderer in ChangeSkinTrain. Both do
 * nothing while no skin is stored.
 */
using UnityEngine;

public class SkinLoader : MonoBehaviour {

    public static SkinLoader Instance;

    public Renderer[] ChangeSkinTrain;
    public Renderer train3;

    void Awake()
    {
        Instance = this;
    }

    public void LoadSkinnedMesh()
    {
        if (SkinSave.GetSkin() != null)
        {
            train3.sharedMaterials[1].SetTexture("_MainTex", SkinSave.GetSkin());
        }
    }
    public void LoadSkin()
    {
        for (int i = 0; i < ChangeSkinTrain.Length; i++)
        {

            if (SkinSave.GetSkin() != null)
            {
                ChangeSkinTrain[i].sharedMaterial.SetTexture("_MainTex", SkinSave.GetSkin());
            }
        }


    }
}
