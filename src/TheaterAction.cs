/*
 * Base of a scripted cutscene. TheaterManager plays an action by calling Init and OnEnable and
 * running Update as a coroutine; the action calls OnDisable when it is done. The helpers below are
 * what the scripts are written with: talk lines and narration, which wait until they are clicked
 * on, the curtain and fades, play speed, camera effects and sound.
 */
using System.Collections;
using UnityEngine;

public abstract class TheaterAction
{
    public enum TalkWindow
    {
        Hero,
    }

    public enum IllustPos
    {
        Left = TheaterTalkIllustBehaviour.Position.Left,
        Center = TheaterTalkIllustBehaviour.Position.Center,
        Right = TheaterTalkIllustBehaviour.Position.Right,
    }

    public bool m_playing { get; protected set; }

    string m_storedBGM;

    public virtual void Init()
    {
    }

    public abstract IEnumerator Update();

    public virtual void OnEnable()
    {
        m_playing = true;
    }

    public virtual void OnDisable()
    {
        m_playing = false;
    }

    protected Coroutine StartCoroutine(IEnumerator routine)
    {
        return TheaterManager.Instance.StartCoroutine(routine);
    }

    protected IEnumerator Talk(TalkWindow window, IllustPos pos, string illust, bool continuous, string text)
    {
        TheaterManager manager = TheaterManager.Instance;
        manager.ShowTalk(true);
        manager.m_talkIllust.SetInfo((TheaterTalkIllustBehaviour.Position)pos, illust, continuous);
        manager.m_talkWindow.SetText(text);

        while (manager.m_talkWindow.m_waitClick)
            yield return null;
    }

    protected IEnumerator Narration(Color color, string text)
    {
        TheaterManager manager = TheaterManager.Instance;
        manager.ShowNarration(true);
        manager.m_narration.SetText(color, text);

        while (manager.m_narration.m_waitClick)
            yield return null;

        manager.ShowNarration(false);
    }

    protected void CloseTalk()
    {
        TheaterManager.Instance.ShowTalk(false);
    }

    protected void ToggleGUI(bool show)
    {
        if (UIGameMain.Instance != null)
            UIGameMain.Instance.m_gamePanel.gameObject.SetActive(show);
    }

    protected void SetPlayFrequency(float frequency)
    {
        ActorManager.Instance.SetFrequency(frequency);
    }

    /// <summary>Covers the screen with the colour, or takes the cover away.</summary>
    protected void SetColor(bool enable, Color color)
    {
        Fade(enable, color, 1f, 0f);
    }

    /// <summary>Lifts a cover of the colour over the time given.</summary>
    protected void FadeIn(bool enable, Color color, float time)
    {
        Fade(enable, color, 1f, -1f / time);
    }

    /// <summary>Covers the screen with the colour over the time given.</summary>
    protected void FadeOut(bool enable, Color color, float time)
    {
        Fade(enable, color, 0f, 1f / time);
    }

    void Fade(bool enable, Color color, float factor, float speed)
    {
        PostProcessManager.Instance.RemoveProcess<PostProcessScreenFade>();
        if (!enable)
            return;

        PostProcessScreenFade fade = new PostProcessScreenFade();
        fade.m_color = color;
        fade.m_factor = factor;
        fade.m_speed = speed;
        PostProcessManager.Instance.AddProcess(fade);
    }

    protected void Shake(float size, float time)
    {
        PostProcessShake shake = new PostProcessShake();
        shake.m_size = size;
        shake.m_time = time;
        PostProcessManager.Instance.RemoveProcess<PostProcessShake>();
        PostProcessManager.Instance.AddProcess(shake);
    }

    protected void SepiaTone(bool enable)
    {
        PostProcessManager.Instance.RemoveProcess<PostProcessSepiaTone>();
        if (enable)
            PostProcessManager.Instance.AddProcess(new PostProcessSepiaTone());
    }

    protected void Twirl(bool enable, float speed)
    {
        PostProcessManager.Instance.RemoveProcess<PostProcessTwirl>();
        if (enable)
        {
            PostProcessTwirl twirl = new PostProcessTwirl();
            twirl.m_speed = speed;
            PostProcessManager.Instance.AddProcess(twirl);
        }
    }

    /// <summary>Plays the music, remembering what played before for StoreBGM.</summary>
    protected void PlayBGM(string name)
    {
        m_storedBGM = SoundManager.Instance.m_bgmName;
        SoundManager.Instance.PlayBGM(name);
    }

    /// <summary>Puts back the music that played before PlayBGM.</summary>
    protected void StoreBGM()
    {
        if (m_storedBGM != null)
            SoundManager.Instance.PlayBGM(m_storedBGM);
    }

    protected void PlaySound(string name)
    {
        SoundManager.Instance.PlaySound(name);
    }
}
