/*
 * Holds the render textures the image effects on the camera read from and draw into.
 */
using UnityEngine;

public class PostEffectBase : MonoBehaviour
{
    RenderTexture m_source = new RenderTexture();
    RenderTexture m_target = new RenderTexture();

    public RenderTexture GetSource()
    {
        return m_source;
    }

    public RenderTexture GetTarget()
    {
        return m_target;
    }
}
