/*
 * Only the exit handler does anything here; it returns to the PvP lobby.
 */
using UnityEngine;

public class UIGamePvPWin : MonoBehaviour
{
    void Start()
    {

    }
    void OnEnable()
    {
    }

    void Update()
    {

    }
    public void OnClickedExitButton()
    {
        SceneManager.Instance.ChangeScene( SceneManager.SceneType.Lobby, SceneManager.LobbyType.PvP );
    }
}
