/*
 * A static holder for the chosen skin texture, so the texture outlives scene loads. It stays null
 * until SetSkin is called.
 */
using UnityEngine;

public class SkinSave{

    static Texture skinTemp;

    public static void SetSkin(Texture inputSkin)
    {
        skinTemp = inputSkin;
    }
    public static Texture GetSkin()
    {
        return skinTemp;
    }
}
