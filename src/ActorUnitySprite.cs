/*
 * ActorSprite subclass whose color, alpha and animation overrides are all empty, so calls through
 * it have no visible effect.
 */
using UnityEngine;

public class ActorUnitySprite : ActorSprite
{
    public ActorUnitySprite()
    {
    }

    public override void SetColor(Color color)
    {

    }

    public override void SetAlpha(float alpha)
    {

    }

    #region animation
    public override void Play( Ani ani )
    {

    }

    public void OnAnimationComplete()
    {
    }

    #endregion
}
