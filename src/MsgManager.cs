/*
 * Shows tips, notices, admin notices, confirm/cancel message boxes and a loading indicator by
 * instantiating prefabs from Resources the first time each is needed. The prefabs go under the
 * scene's "UI Root" or under this object, which survives scene loads. Message boxes share one
 * UIMessageBox and are queued. The first entry in the queue is the one on screen, and each later
 * request waits until RemoveMessageInfo takes out the entry ahead of it. Tip text is looked up
 * through LocalizationManager, while notice text is shown exactly as passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MsgManager : MonoBehaviour
{
	static MsgManager m_instance;
	/// <summary>
	/// Returns the cached instance, otherwise an existing MsgManager found in the scene, and only
	/// creates a new GameObject when neither exists.
	/// </summary>
	public static MsgManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(MsgManager)) as MsgManager;
				if (m_instance == null)
				{
					GameObject go = new GameObject("MsgManager", typeof(MsgManager));
					m_instance = go.GetComponent<MsgManager>();
				}
			}

			return m_instance;
		}
	}

	UITipBox m_tipBox;
	UINoticeBox m_noticeBox;
	UINoticeBox m_adminNoticeBox;
	UIMessageBox m_messageBox;
	GameObject m_loadingIndicator;
	/// <summary>
	/// Pending message boxes in arrival order; the first node is the one currently displayed, and
	/// entries stay until RemoveMessageInfo removes them.
	/// </summary>
	LinkedList<UIMessageBox.MessageInfo> m_messageBoxList;

	/// <summary>
	/// Does nothing itself; calling it through Instance is enough to make the manager exist.
	/// </summary>
	public void Blank()
	{
	}

	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Allocated in Awake rather than Start so ShowMessageBox can queue messages even if it is
		// called before Start runs.
		m_messageBoxList = new LinkedList<UIMessageBox.MessageInfo>();
	}

	void Start()
	{
		// Tip and notice boxes are built up front; the admin notice box, message box and loading
		// indicator are built on first use.
		CreateTipBox();
		CreateNoticeBox();
	}

	// Update is called once per frame
	void Update()
	{
	}

	void LateUpdate()
	{
	}

	void CreateTipBox()
	{
		Transform uiRoot = GameObject.Find("UI Root").transform;
		GameObject prefab = Instantiate(Resources.Load("UI/Common/TipBox")) as GameObject;
		prefab.SetActive(false);
		prefab.transform.parent = uiRoot;
		// Assigning a parent keeps the world scale, so the local scale is reset to one afterwards.
		prefab.transform.localScale = Vector3.one;
		m_tipBox = prefab.GetComponent<UITipBox>();
	}

	public void ShowTip(string tip)
	{
		if (m_tipBox == null)
			CreateTipBox();

		// The argument is treated as a localization key, not as final text.
		m_tipBox.ShowTip(LocalizationManager.Instance.GetText(tip));
	}

	void CreateNoticeBox()
	{
		Transform uiRoot = GameObject.Find("UI Root").transform;
		GameObject prefab = Instantiate(Resources.Load("UI/Common/NoticeBox")) as GameObject;
		prefab.SetActive(false);
		prefab.transform.parent = gameObject.transform;
		prefab.transform.localScale = Vector3.one;
		m_noticeBox = prefab.GetComponent<UINoticeBox>();
	}

	public void ShowNotice(string notice)
	{
		if (m_noticeBox == null)
			CreateNoticeBox();

		m_noticeBox.Show(notice);
	}

	void CreateAdminNoticeBox()
	{
		Transform uiRoot = GameObject.Find("UI Root").transform;
		GameObject prefab = Instantiate(Resources.Load("UI/Common/AdminNoticeBox")) as GameObject;
		prefab.SetActive(false);
		prefab.transform.parent = gameObject.transform;
		prefab.transform.localScale = Vector3.one;
		m_adminNoticeBox = prefab.GetComponent<UINoticeBox>();
		m_adminNoticeBox.m_showAtBusy = true;
	}

	public void ShowAdminNotice(string notice)
	{
		if (m_adminNoticeBox == null)
			CreateAdminNoticeBox();

		m_adminNoticeBox.Show(notice);
	}

	void CreateMessageBox()
	{
		Transform uiRoot = GameObject.Find("UI Root").transform;
		GameObject prefab = Instantiate(Resources.Load("UI/Common/MessageBox")) as GameObject;
		prefab.SetActive(false);
		prefab.transform.parent = uiRoot;
		prefab.transform.localScale = Vector3.one;
		m_messageBox = prefab.GetComponent<UIMessageBox>();
	}

	public UIMessageBox.MessageInfo ShowMessageBox(string message, bool cancelButton = false, UIMessageBox.OnClickDelegate onClickOKButton = null, UIMessageBox.OnClickDelegate onClickCancelButton = null)
	{
		if (m_messageBox == null)
			CreateMessageBox();

		UIMessageBox.MessageInfo info = new UIMessageBox.MessageInfo();
		info.m_cancelButton = cancelButton;
		info.m_message = message;
		info.m_onClickOKButton = onClickOKButton;
		info.m_onClickCancelButton = onClickCancelButton;

		// A non-empty queue means a box is already showing, so the new entry only waits at the
		// end; the returned info is filled in when a button is clicked.
		if (m_messageBoxList.Count > 0)
		{
			m_messageBoxList.AddLast(info);
			return info;
		}
		
		m_messageBoxList.AddLast(info);
		// Empty queue: the entry becomes the head and is shown at once, remaining in the list
		// until removed.
		ShowMessageInfo(info);

		return info;
	}

	/// <summary>
	/// Intended to be yielded from a coroutine; it polls every 0.1 seconds and finishes once either
	/// button flag on the info is set.
	/// </summary>
	public IEnumerator ShowMessageBoxAsync(string message, bool cancelButton = false, UIMessageBox.OnClickDelegate onClickOKButton = null, UIMessageBox.OnClickDelegate onClickCancelButton = null)
	{
		UIMessageBox.MessageInfo info = ShowMessageBox(message, cancelButton, onClickOKButton, onClickCancelButton);
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			if (info.m_clickedYesButton || info.m_clickedNoButton)
				break;
		}
	}

	public void RemoveMessageInfo(UIMessageBox.MessageInfo info)
	{
		// With queue A, B, C and A on screen, removing A shows B. If a non-head entry is removed,
		// the current head is shown again.
		m_messageBoxList.Remove(info);
		if (m_messageBoxList.Count > 0)
		{
			ShowMessageInfo(m_messageBoxList.First.Value);
		}
	}

	void ShowMessageInfo(UIMessageBox.MessageInfo info)
	{
		// The single box is reused for every entry, so it is reinitialized before the next info is
		// applied.
		m_messageBox.Init();
		m_messageBox.SetInfo(info);
		m_messageBox.gameObject.SetActive(true);
	}

	void CreateLoadingIndicator()
	{
		Transform uiRoot = GameObject.Find("UI Root").transform;
		// Left active on creation; ShowLoadingIndicator sets its active state right after.
		m_loadingIndicator = Instantiate(Resources.Load("UI/Common/LoadingIndicator")) as GameObject;
		m_loadingIndicator.transform.parent = uiRoot;
		m_loadingIndicator.transform.localScale = Vector3.one;
	}

	public void ShowLoadingIndicator(bool show)
	{
		if (m_loadingIndicator == null)
			CreateLoadingIndicator();

		m_loadingIndicator.gameObject.SetActive(show);
	}
}
