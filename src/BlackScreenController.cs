/*
 * Copies the alpha slider onto the UI texture every frame, including in edit mode.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class BlackScreenController : MonoBehaviour
{
    [Range(0, 1)]
    public float alpha;

    public UITexture texture;

    void Update()
    {
        texture.alpha = alpha;
    }
}
