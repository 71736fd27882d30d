/*
 * What draws an actor: it can be tinted, faded and set to play an animation.
 */
using UnityEngine;

public abstract class ActorSprite : MonoBehaviour
{
    public abstract void SetColor(Color color);
    public abstract void SetAlpha(float alpha);
    public abstract void Play(Ani ani);
}
