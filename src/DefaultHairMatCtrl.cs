/*
 * Sets one input on every procedural material in mats and rebuilds its textures: either a colour
 * or a numeric light-effect selection.
 */
using UnityEngine;

public class DefaultHairMatCtrl : MonoBehaviour
{
    public Material[] mats;
    public ParticleSystem hairPar;
    public void InitDefaultHaitMat(Color color)
    {
        for (int i = 0; i < mats.Length; i++)
        {
            // Any entry that is not a ProceduralMaterial becomes null here and throws on the next
            // line.
            ProceduralMaterial pMat = mats[i] as ProceduralMaterial;
            pMat.SetProceduralColor("Output_Color", color);
            pMat.RebuildTextures();
        }
    }

    public void ChangeLightEffect(int index)
    {
        for (int i = 0; i < mats.Length; i++)
        {
            ProceduralMaterial pMat = mats[i] as ProceduralMaterial;

            pMat.SetProceduralFloat("Input_Selection", index);
            pMat.RebuildTextures();
        }
    }
}
