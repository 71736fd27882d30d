/*
 * Enabling the lose panel stops the background music and plays the lose sound. Its exit button
 * returns to the dungeon list in the lobby.
 */
using UnityEngine;

public class UIGameLose : MonoBehaviour
{

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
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
        SceneManager.Instance.ChangeScene( SceneManager.SceneType.Lobby, SceneManager.LobbyType.DungeonList );
    }
}
