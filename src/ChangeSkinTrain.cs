/*
 * Applies paint textures to the menu's train models and runs the four-swatch color picker that
 * chooses them. The current train index comes from MenuController.Instance.currentTrain. A picked
 * swatch number is saved in PlayerPrefs under "trainColor" plus that index. SetColor adds the
 * palette offset set by SetColorTrain to the swatch number to choose a texture from mVagonTexture.
 * The texture is written to the renderer's shared material, so every object using that material
 * changes with it, and the texture is then passed to SkinSave.SetSkin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ChangeSkinTrain : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake wins.
    /// </summary>
    public static ChangeSkinTrain Instance;
    [Header("Materials Trains")]
    public Renderer[] MainVagon = new Renderer[3];
    [Header("Textures for Trains")]
    public Texture[] mVagonTexture = new Texture[12];
    public Image[] CurrentColor;
    public static int selectedSkin;
    public static int selectedTrain;
    public static int N;
    public static bool startMenu;
    public Image[] ColorInterface;
    public Color32[] AllColors;
    /// <summary>
    /// Palette start chosen by SetColorTrain; SetColor adds it to the swatch number to find the
    /// texture index.
    /// </summary>
    private int tempSelect;
    void Awake()
    {
        Instance = this;
        selectedSkin = 0;
        selectedTrain = 0;
        N = 4;
        startMenu = true;
        tempSelect = 0;


        // Fills the four swatches from AllColors[0..3], so both arrays need at least four entries.
        for (int i = 0; i < 4; i++)
        {
            ColorInterface[i].color = AllColors[i];
        }
    }


    public void ChangeSkin(int i)
    {
        int index = MenuController.Instance.currentTrain;
        // Train 2 is painted through slot 1 of its material array; every other train is painted
        // through its first material.
        if (index == 2)
        {
            MainVagon[index].sharedMaterials[1].SetTexture("_MainTex", mVagonTexture[i]);
            SkinSave.SetSkin(MainVagon[index].sharedMaterials[1].GetTexture("_MainTex"));
        }
        else
        {
            MainVagon[index].sharedMaterial.SetTexture("_MainTex", mVagonTexture[i]);
            SkinSave.SetSkin(MainVagon[index].sharedMaterial.GetTexture("_MainTex"));
        }

    }

    public void LoadSkin(int koef)
    {
        int index = MenuController.Instance.currentTrain;

        // The texture index is koef plus the saved swatch, which defaults to 0. For example, koef
        // 4 with saved swatch 2 loads texture 6.
        int textureIndex = koef + PlayerPrefs.GetInt("trainColor" + index, 0);

        if (index == 2)
        {
            MainVagon[index].sharedMaterials[1].SetTexture("_MainTex", mVagonTexture[textureIndex]);
            SkinSave.SetSkin(MainVagon[index].sharedMaterials[1].GetTexture("_MainTex"));
        }
        else
        {
            MainVagon[index].sharedMaterial.SetTexture("_MainTex", mVagonTexture[textureIndex]);
            SkinSave.SetSkin(MainVagon[index].sharedMaterial.GetTexture("_MainTex"));
        }
    }

    public void SetColorTrain(int train)
    {
        int temp = train;
        tempSelect = temp;

        // Shows colors AllColors[train] through AllColors[train+3]; for example, train 8 shows
        // colors 8 to 11.
        for (int i = 0; i < 4; i++)
        {
            ColorInterface[i].color = AllColors[temp];
            temp++;
        }

    }

    public void SetColor(int i)
    {
        // Only the swatch number 0..3 is stored, not the palette offset; LoadSkin supplies its own
        // offset through koef.
        PlayerPrefs.SetInt("trainColor" + MenuController.Instance.currentTrain, i);
        PlayerPrefs.Save();
        int index = i + tempSelect;

        ChangeSkin(index);
        SetLastCurrent();
    }

    public void SetLastCurrent()
    {
        foreach (var img in CurrentColor)
        {
            img.enabled = false;
        }
        // Hides every marker, then enables the one for the saved swatch, or marker 0 when nothing
        // is saved.
        CurrentColor[PlayerPrefs.GetInt("trainColor" + MenuController.Instance.currentTrain, 0)].enabled = true;
    }
}
