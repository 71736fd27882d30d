/*
 * One running camera effect. PostProcessManager calls OnEnable when it is added, Update every
 * frame until it returns false, and OnDisable when it is removed.
 */
public abstract class PostProcess
{
    public abstract void OnEnable();
    public abstract void OnDisable();
    public abstract bool Update(float elpasedTime);
}
