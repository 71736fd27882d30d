/*
 * The login server's client. Login connects; once the server accepts the connection, the client
 * sends the protocol version and the device's id, and the reply gives the user index and auth code
 * that the game server asks for, or the reason the login was refused, which is shown in a message
 * box. The connection is closed in the update after the reply.
 */
using System.Net;
using LoginServer;
using UnityEngine;
using VallaDor;

public class LoginNetClient : NetClient
{
    public enum State
    {
        ERROR = -1,
        WAIT,
        CONNECTING,
        COMPLETE
    }

    public bool m_testMode = false;

    public State m_state { get; protected set; }
    public int m_userIndex { get; protected set; }
    public long m_authCode { get; protected set; }

    public LoginNetClient()
    {
        m_state = State.WAIT;
        RegisterPacketProcessFunction((ushort)LoginServerProtocol.Login, OnLogin);
    }

    public void Login()
    {
        m_state = State.CONNECTING;

        if (m_testMode)
        {
            Connect(new IPEndPoint(IPAddress.Parse("192.168.0.5"), 40000));
        }
        else
        {
            Connect(new IPEndPoint(IPAddress.Parse("203.0.113.14"), 41000));
        }
    }

    public override void OnActivate()
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID((ushort)LoginServerProtocol.Login);
        sendPacket.Write((int)LoginServerProtocolVersion.Version);
        sendPacket.Write(SystemInfo.deviceUniqueIdentifier);

        Send(sendPacket);
    }

    private void OnLogin(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnLogin(login server) Result: " + errorCode);
        switch (errorCode)
        {
            case NetErrorDefine.Success:
                m_userIndex = receivePacket.ReadInt32();
                m_authCode = receivePacket.ReadInt64();
                m_state = State.COMPLETE;
                break;
            case NetErrorDefine.InvalidProtocolVersion:
                MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("버전이 다릅니다.\n\n마켓에서 최신버전을 설치하여\n접속해 주세요."), false);
                break;
            case NetErrorDefine.InvalidUserID:
                MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("정상적이지 않은 아이디입니다."), false);
                break;
            case NetErrorDefine.BlockUser:
                MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("이 계정은 정지되었습니다."), false, Application.Quit);
                break;
        }

        if (errorCode != NetErrorDefine.Success)
        {
            m_state = State.ERROR;
        }
    }

    public override void OnDeactivate()
    {
        if (m_state == State.CONNECTING)
        {
            m_state = State.ERROR;
        }
    }

    public override void OnUpdate()
    {
        if (m_state != State.CONNECTING && IsActive())
        {
            Disconnect();
        }
    }
}
