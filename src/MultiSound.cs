/*
 * An actor's sounds, named by what happens ("skill3", "hit2", ...) and played through the
 * SoundManager under the actor's resource name.
 */
public class MultiSound
{
    string m_resourceName;

    public MultiSound(string resourceName)
    {
        m_resourceName = resourceName;
    }

    public void Play(string name, bool loop)
    {
        SoundManager.Instance.PlaySound(string.Format("{0}/{1}", m_resourceName, name));
    }
}
