/*
 * Steps a station's wall and floor textures through four paired variants; Start applies the first
 * one and publishes Instance so other code can call ChangeColor.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {

    public static ChangeTexture Instance;

    public Renderer Station;

    public Texture[] textureWall;

    public Texture[] textureFloor;

    /// <summary>
    /// Starts at -1 so the call in Start gives index 0; later calls give 1, 2, 3 and then wrap back
    /// to 0.
    /// </summary>
    int numColor = -1;

    void Start()
    {
        Instance = this;
        ChangeColor();
    }
    public void ChangeColor()
    {
        if(numColor < 3)
        {
            numColor++;
        } else
        {
            numColor = 0;
        }
        // Both arrays need four entries and Station needs at least five material slots. Setting a
        // shared material changes every renderer that uses it.
        Station.sharedMaterials[3].SetTexture("_MainTex", textureWall[numColor]);
        Station.sharedMaterials[4].SetTexture("_MainTex", textureFloor[numColor]);
    }
    
}
