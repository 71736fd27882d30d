/*
 * The one message box MsgManager reuses for every queued message: SetInfo shows a message with an
 * OK button, and a cancel button when asked. A click marks which button was pressed, hides the
 * box, lets MsgManager show the next queued message and then calls that button's delegate.
 */
using UnityEngine;

public class UIMessageBox : MonoBehaviour
{
    public delegate void OnClickDelegate();

    public class MessageInfo
    {
        public string m_message;
        public bool m_cancelButton;
        public OnClickDelegate m_onClickOKButton;
        public OnClickDelegate m_onClickCancelButton;
        public bool m_clickedYesButton;
        public bool m_clickedNoButton;
    }

    public UILabel m_messageLabel;
    public GameObject m_cancelButton;

    MessageInfo m_info;

    public void Init()
    {
        m_info = null;
        m_messageLabel.text = string.Empty;
        m_cancelButton.SetActive(false);
    }

    public void SetInfo(MessageInfo info)
    {
        m_info = info;
        m_messageLabel.text = info.m_message;
        m_cancelButton.SetActive(info.m_cancelButton);
    }

    public void OnClickOKButton()
    {
        if (m_info == null)
            return;

        MessageInfo info = m_info;
        info.m_clickedYesButton = true;
        Close(info);

        if (info.m_onClickOKButton != null)
            info.m_onClickOKButton();
    }

    public void OnClickCancelButton()
    {
        if (m_info == null)
            return;

        MessageInfo info = m_info;
        info.m_clickedNoButton = true;
        Close(info);

        if (info.m_onClickCancelButton != null)
            info.m_onClickCancelButton();
    }

    void Close(MessageInfo info)
    {
        m_info = null;
        gameObject.SetActive(false);
        MsgManager.Instance.RemoveMessageInfo(info);
    }
}
