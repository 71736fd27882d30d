/*
 * Stand-ins for two asset-store add-ons the effects use: FXMaker's FxMakerParticleAttach, which
 * keeps a particle on the object it is attached to, and the standard image effects' distortion
 * pass, which has nothing to draw on here.
 */
using UnityEngine;

public class FxMakerParticleAttach : MonoBehaviour
{
    public GameObject m_targetRoot;

    void LateUpdate()
    {
        if (m_targetRoot != null) transform.position = m_targetRoot.transform.position;
    }
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
    }
}
