/*
 * Opens the quick-match dialog when this object receives NGUI's OnClick message. The dialog closes
 * itself.
 */
using UnityEngine;

public class QuickMatchButton : MonoBehaviour {
	public GameObject m_quickMatchDialog;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick()
	{
		m_quickMatchDialog.SetActive(true);
	}
}
