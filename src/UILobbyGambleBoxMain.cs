/*
 * Start, Update and Refresh all have empty bodies, so it does nothing.
 */
using UnityEngine;

public class UILobbyGambleBoxMain : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void Refresh()
    {
    }
}
