/*
 * Recolours this object's texture as shades of a base colour. The brightest pixel maps to full
 * colour, and alpha is kept.
 */
using UnityEngine;

public class MakeTextureMonochrome : MonoBehaviour {
    public Color baseColor = new Color32(255, 207, 0, 255);

    // Use this for initialization
    void Start () {
        // Works on a copy so the shared texture asset stays unchanged.
        Texture2D tex = (Texture2D)Instantiate(renderer.material.mainTexture);
        renderer.material.mainTexture = tex;

        MakeMonotone(tex, baseColor);
    }

    void MakeMonotone(Texture2D tex, Color baseColor) {
        Color[] pix = tex.GetPixels();

        float maxVal = 0;

        for(int i=0; i < pix.Length; i++) {
            if (pix[i].grayscale > maxVal)
                maxVal = pix[i].grayscale;
        }

        // Shifts every grey level up so the brightest becomes 1: a max of 0.8 gives 0.2, and a 0.5
        // pixel becomes 0.7 times the base colour.
        float multiplier = 1.0f - maxVal;

        for (int i=0; i < pix.Length; i++)
        {
            float newR = pix[i].grayscale + multiplier;
            pix[i] = new Color(newR * baseColor.r, newR * baseColor.g, newR * baseColor.b, pix[i].a);
        }

        tex.SetPixels(pix);
        tex.Apply();
    }
}
