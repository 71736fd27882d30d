/*
 * Keeps one login client and one game client alive across scene loads, advances both every frame,
 * and stores the user index and auth code recorded after login. Starting, it logs in and opens
 * the lobby.
 */
using System.Collections;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	static NetworkManager m_instance;
	public static NetworkManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
				if (m_instance == null)
				{
					GameObject go = new GameObject("NetworkManager", typeof(NetworkManager));
					m_instance = go.GetComponent<NetworkManager>();
				}
			}

			return m_instance;
		}
	}

	public LoginNetClient m_loginNetClient { get; protected set; }
	public GameNetClient m_gameNetClient { get; protected set; }

	public int m_userIndex { get; protected set; }
	public long m_authCode { get; protected set; }

	public void Blank()
	{
	}

	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		// Both clients are created in Awake so they already exist when LateUpdate first calls
		// them.
		m_loginNetClient = new LoginNetClient();
		m_gameNetClient = new GameNetClient();
	}

	void Start()
	{
		StartCoroutine(LoginRoutine());
	}

	/// <summary>
	/// Logs in to the login server, records the user index and auth code, connects the game client
	/// with them and, once it has the user's data, opens the lobby. A refused login stops here.
	/// </summary>
	IEnumerator LoginRoutine()
	{
		m_loginNetClient.Login();
		while (m_loginNetClient.m_state == LoginNetClient.State.CONNECTING)
			yield return null;

		if (m_loginNetClient.m_state != LoginNetClient.State.COMPLETE)
			yield break;

		SetLoginInfo(m_loginNetClient.m_userIndex, m_loginNetClient.m_authCode);
		m_gameNetClient.ConnectAll();
		while (m_gameNetClient.IsLogin() == false)
			yield return null;

		SceneManager.Instance.ChangeScene(SceneManager.SceneType.Lobby, SceneManager.LobbyType.Main);
	}

	// Update is called once per frame
	void Update()
	{
	}

	void LateUpdate()
	{
		// Called every frame, the login client first and then the game client.
		m_loginNetClient.Update();
		m_gameNetClient.Update();
	}

	/// <summary>
	/// The property setters are protected, so this is the only public way to record the login
	/// identity.
	/// </summary>
	public void SetLoginInfo(int userIndex, long authCode)
	{
		m_userIndex = userIndex;
		m_authCode = authCode;
	}
}
