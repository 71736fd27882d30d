/*
 * Enabling the panel stops the background music and plays the lose sound, as the dungeon lose
 * screen does. Its exit goes to the PvP lobby instead.
 */
using UnityEngine;

public class UIGamePvPLose : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
    void OnEnable()
    {

        SoundManager.Instance.StopBGM( );
        SoundManager.Instance.PlaySound( "ui_you_lose" );
    }


    public void OnClickExitButton()
    {
        SceneManager.Instance.ChangeScene( SceneManager.SceneType.Lobby, SceneManager.LobbyType.PvP );
    }
}
