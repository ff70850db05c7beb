/*
 * Picks one of two banner texture sets by the device language and writes it into the shared
 * materials of two renderers. Start decides the set once and then calls Change. English selects
 * the plain arrays and any other language selects the Target arrays. Each branch fills _MainTex
 * from banner entries 2, 1 and 0, and _MainTex2 from grey entry 0.
 */
using UnityEngine;

public class ChangeTextureStations : MonoBehaviour {

    public Renderer Shablon;
    public Renderer Hepingmen;
    public Texture[] textureBanner;
    public Texture[] textureBannerGrey;
    public Texture[] textureBannerTarget;
    public Texture[] textureBannerGreyTarget;

    /// <summary>
    /// False for English and true for every other system language.
    /// </summary>
    bool target;

    void Start()
    {
        if(Application.systemLanguage == SystemLanguage.English)
        {
            target = false;
        } else
        {
            target = true;
        }
        Change();
    }

    /// <summary>
    /// Writes to sharedMaterials, so every renderer using those materials shows the new banners.
    /// The banner arrays need three entries and the grey arrays need one.
    /// </summary>
    public void Change()
    {                
        if (target == false)
        {
            Shablon.sharedMaterials[0].SetTexture("_MainTex", textureBanner[2]);
            Shablon.sharedMaterials[0].SetTexture("_MainTex2", textureBannerGrey[0]);

            Shablon.sharedMaterials[1].SetTexture("_MainTex", textureBanner[1]);
            Shablon.sharedMaterials[1].SetTexture("_MainTex2", textureBannerGrey[0]);

            Hepingmen.sharedMaterials[1].SetTexture("_MainTex", textureBanner[0]);
            Hepingmen.sharedMaterials[1].SetTexture("_MainTex2", textureBannerGrey[0]);

            CDebug.Log("EN");
        } else
        {
            Shablon.sharedMaterials[0].SetTexture("_MainTex", textureBannerTarget[2]);
            Shablon.sharedMaterials[0].SetTexture("_MainTex2", textureBannerGreyTarget[0]);

            Shablon.sharedMaterials[1].SetTexture("_MainTex", textureBannerTarget[1]);
            Shablon.sharedMaterials[1].SetTexture("_MainTex2", textureBannerGreyTarget[0]);

            Hepingmen.sharedMaterials[1].SetTexture("_MainTex", textureBannerTarget[0]);
            Hepingmen.sharedMaterials[1].SetTexture("_MainTex2", textureBannerGreyTarget[0]);

            CDebug.Log("Target Banners");
        }
        
    }
}
