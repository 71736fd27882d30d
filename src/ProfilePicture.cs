/*
 * Holds a profile material, room slot, downloading flag and last picture URL; Init clears the flag
 * and waits one frame.
 */
using UnityEngine;
using System.Collections;

public class ProfilePicture : MonoBehaviour
{
	public Material m_profileTexture = null;
	public byte m_roomSlot = 0;

	bool m_downloading = false;

	string m_lastPictureURL = string.Empty;

	// Use this for initialization
	void Start()
	{
		if (!m_downloading)
		{
			StartCoroutine(Init());
		}
	}

	IEnumerator Init()
	{
		m_downloading = false;
		yield return null;
	}
}
