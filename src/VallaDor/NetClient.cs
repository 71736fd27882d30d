/*
 * Keeps one TCP connection to a server and turns its byte stream into packets that are handled on
 * the owner's thread. Connect starts a background thread, or ConnectNoThread connects inline; on
 * success Activate starts asynchronous receives and sends the auth packet. ReceiveCallback runs on
 * socket threads, cuts the receive buffer into ReceivePacket objects and queues them in
 * m_receivePacketList. Update, called by the owner, drains that queue and dispatches each packet
 * by reply unique or by id. Activate and Deactivate only record the wanted state under the list's
 * lock, and Update makes it take effect, so IsActive and OnDeactivate change only on the owner's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace VallaDor
{
    public abstract class NetClient : IDisposable
    {
        /// <summary>
        /// The receive buffer has a fixed size for the client's lifetime, and every flag starts
        /// false, so IsActive stays false until Update applies an activation.
        /// </summary>
        public NetClient()
        {
            // create buffer
            m_receiveBuffer = new byte[m_receiveBufferSize];

            // create dictionaries
            m_packetProcessFunctionMap = new Dictionary<UInt16, ProcessPacketFunction>();

            // create linked list
            m_receivePacketList = new LinkedList<ReceivePacket>();
            m_uniquePacketFunctionMap = new Dictionary<Int32, ProcessPacketFunction>();

            // values init
            m_active = false;
            m_auth = false;
            m_nextActive = false;
            m_changedActive = false;
            m_isTryConnect = false;
        }
        
        /// <summary>
        /// Disconnect runs first because it needs the socket to shut it down. Join blocks until
        /// ConnectThread returns. After this the packet list is null, which Deactivate checks for
        /// when a late callback arrives.
        /// </summary>
        public virtual void Dispose()
        {
            // deactivate
            Disconnect();

            // close socket
            if (m_socket != null)
            {
                m_socket.Close();
            }

            // terminate connect thread
            if (m_connectThread != null)
            {
                m_connectThread.Join();
            }

            // destroy linkedlist
            m_receivePacketList.Clear();
            m_receivePacketList = null;

            // destroy buffer
            m_receiveBuffer = null;
            m_serverIP = null;
        }

        #region Connect/Disconnect

        /// <summary>
        /// True from Connect until ConnectThread finishes, so a second Connect or ConnectNoThread
        /// during an attempt returns false. ConnectNoThread never sets it.
        /// </summary>
        public bool m_isTryConnect { get; protected set; }

        /// <summary>
        /// When set, Connect goes to this address instead of the one it is given, on the same port.
        /// </summary>
        public static IPAddress m_connectAddress = null;

        /// <summary>
        /// Ports Connect goes to instead of the ones it is given, by the port it is given.
        /// </summary>
        public static Dictionary<int, int> m_connectPorts = new Dictionary<int, int>();

        /// <summary>
        /// Returning true only means an attempt has started; the outcome arrives later through
        /// Activate or Deactivate and is seen once Update runs. Example of remapping: if
        /// m_connectPorts maps 7000 to 7100, an endpoint on port 7000 is dialled on port 7100, at
        /// m_connectAddress when that is set, else at the endpoint's own address.
        /// </summary>
        public bool Connect(IPEndPoint ipEndPoint)
        {
            if (m_isTryConnect == true)
            {
                return false;
            }

            if (IsActive() == true)
            {
                return false;
            }

            // Set before the thread starts so that a call racing with this one is refused by the
            // check above.
            m_isTryConnect = true;
            m_auth = false;

            int port;
            if (m_connectPorts.TryGetValue(ipEndPoint.Port, out port) == false)
                port = ipEndPoint.Port;
            m_serverIP = m_connectAddress != null ? new IPEndPoint(m_connectAddress, port) : new IPEndPoint(ipEndPoint.Address, port);

            // close the socket of an earlier connection
            if (m_socket != null)
            {
                // Each attempt gets a new Socket because a closed socket cannot be connected
                // again.
                m_socket.Close();
            }

            // create socket
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // set option
            m_socket.NoDelay = true;
            // Linger on with a zero timeout makes Close reset the connection at once and drop
            // unsent data instead of waiting.
            m_socket.LingerState = new LingerOption(true, 0);
            // Both socket buffers use the receive buffer size of 81920 bytes.
            m_socket.SendBufferSize = m_receiveBufferSize;
            m_socket.ReceiveBufferSize = m_receiveBufferSize;
            // Applies to the blocking Socket.Send calls in Send; ConnectNoThread leaves this at
            // its default.
            m_socket.SendTimeout = 5000;

            // create thread
            m_connectThread = new Thread(ConnectThread);

            // start connect thread 
            m_connectThread.Start();

            return true;
        }

        /// <summary>
        /// Blocks the caller until the connect succeeds or fails. It uses the endpoint exactly as
        /// given, without m_connectAddress or m_connectPorts. True means connected and Activate has
        /// run, but IsActive stays false until the next Update.
        /// </summary>
        public bool ConnectNoThread(IPEndPoint ipEndPoint)
        {
            if (m_isTryConnect == true)
            {
                return false;
            }

            if (IsActive() == true)
            {
                return false;
            }

            m_auth = false;

            m_serverIP = ipEndPoint;

            // close the socket of an earlier connection
            if (m_socket != null)
            {
                m_socket.Close();
            }

            // create socket
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // set option
            m_socket.NoDelay = true;
            m_socket.LingerState = new LingerOption(true, 0);
            m_socket.SendBufferSize = m_receiveBufferSize;
            m_socket.ReceiveBufferSize = m_receiveBufferSize;

            // connect
            try
            {
                m_socket.Connect(m_serverIP);
                Activate();
                return true;
            }
            catch (Exception)
            {
                // Records the inactive state; the Disconnect inside returns early because the
                // client was never active.
                Deactivate();
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless IsActive is true, so a socket whose activation Update has not
        /// applied yet is left open. Pending reply handlers and queued packets are cleared under
        /// the list lock so Update cannot dispatch stale ones. Any socket error during shutdown is
        /// swallowed, and m_active stays true until Update applies a Deactivate.
        /// </summary>
        public void Disconnect()
        {
            if (IsActive() == false)
            {
                return;
            }

            try
            {
                lock (m_receivePacketList)
                {
                    m_uniquePacketFunctionMap.Clear();
                    m_receivePacketList.Clear();
                }

                m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Disconnect(true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Waits up to m_connectTimeOut milliseconds for the asynchronous connect. A timeout is
        /// raised as a SocketException so one catch handles timeouts and refused connections alike:
        /// it closes the socket, clears the attempt flag and records the inactive state.
        /// </summary>
        void ConnectThread()
        {
            // connect
            IAsyncResult result = null;

            try
            {
                result = m_socket.BeginConnect(m_serverIP, null, null);
                // https://msdn.microsoft.com/ru-ru/library/system.net.sockets.socket.connect(v=vs.110).aspx 
                // 10060 timeout, 1225 no l listen, other 
                bool success = result.AsyncWaitHandle.WaitOne(m_connectTimeOut, false); // connect timeout = 10 sec
                if (success == true)
                {
                    m_socket.EndConnect(result);
                    m_isTryConnect = false;
                    Activate();
                }
                else
                    throw new SocketException((int)SocketError.TimedOut);
            }
            catch (Exception)
            {
                m_socket.Close();
                m_isTryConnect = false;
                Deactivate();
            }
        }

        /// <summary>
        /// Blocking send. Each call gives the packet a new unique, so a reply carrying that unique
        /// finds receiveFunction in m_uniquePacketFunctionMap. It returns false when there is no
        /// socket, the socket is not connected or anything throws. It does not deactivate on
        /// failure and does not release the packet.
        /// </summary>
        public bool Send(SendPacket packet, ProcessPacketFunction receiveFunction = null)
        {
            if (m_socket == null)
            {
                return false;
            }

            if (m_socket.Connected == false)
            {
                return false;
            }

            try
            {
                packet.GenerateUnique();

                // register receive function
                if (receiveFunction != null)
                {
                    if (m_uniquePacketFunctionMap.ContainsKey(packet.m_unique) == true)
                    {
                        m_uniquePacketFunctionMap[packet.m_unique] = receiveFunction;
                    }
                    else
                    {
                        m_uniquePacketFunctionMap.Add(packet.m_unique, receiveFunction);
                    }
                }

                // Must come before the loop: it leaves the stream position at the padded size, so
                // GetBufferSize returns the full encrypted length. Example: a 5-byte body after
                // the 12-byte header ends at 17; 15 rounds up to 16, plus 2 gives 18 bytes sent.
                packet.WriteHeaderWithEncrypt();
                
                // begin send
                SocketError errorCode;
                int sum = 0;
                // Socket.Send may accept fewer bytes than asked, so the loop resumes at offset sum
                // until everything is sent; any error code other than Success leaves through the
                // catch.
                do
                {
                    sum += m_socket.Send(packet.GetBuffer(), sum, packet.GetBufferSize() - sum, SocketFlags.None, out errorCode);
                    if (errorCode != SocketError.Success)
                    {
                        throw new SocketException((int)errorCode);
                    }
                }
                while (sum < packet.GetBufferSize());
            }
            catch
            {
                return false;
            }  

            return true;
        }

        // check is active that socket accpeted and registered in select function
        public bool IsActive()
        {
            if (m_socket == null)
            {
                return false;
            }

            if (m_socket.Connected == false)
            {
                return false;
            }

            return m_active;
        }
        #endregion

        /// <summary>
        /// Local clock plus the offset measured in OnAuth; before a successful auth the offset is
        /// zero and this is just local time.
        /// </summary>
        public System.DateTime GetTime()
        {
            return System.DateTime.Now + m_differTime;
        }

        public bool ContainUniquePacketFunctionMap(Int32 packetUnique)
        {
            return m_uniquePacketFunctionMap.ContainsKey(packetUnique);
        }

        /// <summary>
        /// Polls every 100 ms and blocks the caller until the connect thread ends; returns at once
        /// if Connect was never called.
        /// </summary>
        public void WaitForTerminateConnectThread()
        {
            if (m_connectThread == null)
            {
                return;
            }

            while (m_connectThread.IsAlive == true)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id, so each id can be registered only once.
        /// </summary>
        protected void RegisterPacketProcessFunction(UInt16 id, ProcessPacketFunction function)
        {
            m_packetProcessFunctionMap.Add(id, function);
        }

        /// <summary>
        /// Must be called regularly by the owner; every packet handler and OnDeactivate runs on
        /// this thread. Activation is applied before the drain so those handlers see IsActive true.
        /// Deactivation is applied after it, so packets received before the drop are still handled
        /// before OnDeactivate. If Activate and then Deactivate both happen between two calls, only
        /// the deactivation takes effect. Handlers run while the list lock is held, so
        /// ReceiveCallback waits to queue meanwhile, and an exception from ProcessPacket leaves
        /// Update.
        /// </summary>
        public void Update()
        {
            // update output buffer
            lock (m_receivePacketList)
            {
                if (m_changedActive == true && m_nextActive == true)
                {
                    m_active = m_nextActive;
                }

                while (m_receivePacketList.Count > 0)
                {
                    ReceivePacket receivePacket = m_receivePacketList.First.Value;
                    m_receivePacketList.RemoveFirst();
                    ProcessPacket(receivePacket);
                    receivePacket.Release();
                }

                if (m_changedActive == true && m_nextActive == false)
                {
                    m_active = m_nextActive;
                    OnDeactivate();
                }

                // Cleared so each recorded change is acted on once.
                m_changedActive = false;
            }

            // update
            OnUpdate();
        }

        public abstract void OnUpdate();
        public abstract void OnActivate();
        public abstract void OnDeactivate();
        /// <summary>
        /// Called after every handled non-system packet with its id; the default does nothing.
        /// </summary>
        public virtual void PostProcessReceivePacket(UInt16 id)
        {

        }

        #region ReceiveCallback    
        /// <summary>
        /// Ids at or above SystemProtocol.None are system packets: only Auth is handled and the
        /// rest are dropped. For other ids, a one-shot handler registered by Send for the packet's
        /// unique takes priority over the handler registered for the id. A packet matching neither
        /// throws, which ends the current Update call.
        /// </summary>
        void ProcessPacket(ReceivePacket receivePacket)
        {
            if (receivePacket.GetID() >= (UInt16)SystemProtocol.None)
            {
                switch ((SystemProtocol)receivePacket.GetID())
                {
                    case SystemProtocol.Auth:
                        OnAuth(receivePacket);
                        break;
                }
            }
            else
            {
                // find in auth map
                ProcessPacketFunction processPacketFunction = null;
                if (m_uniquePacketFunctionMap.TryGetValue(receivePacket.m_unique, out processPacketFunction) == true)
                {
                    processPacketFunction(receivePacket);
                    // Removed after the call so a reply handler runs exactly once.
                    m_uniquePacketFunctionMap.Remove(receivePacket.m_unique);

                    // post process
                    PostProcessReceivePacket(receivePacket.GetID());
                }
                else if (m_packetProcessFunctionMap.TryGetValue(receivePacket.GetID(), out processPacketFunction) == true)
                {
                    processPacketFunction(receivePacket);

                    // post process
                    PostProcessReceivePacket(receivePacket.GetID());
                }
                else
                {
                    throw new System.ArgumentException("unregistered packet function from id.");
                }
            }
        }

        #endregion

        #region send
        public delegate void ProcessPacketFunction(ReceivePacket receivePacket);

        /// <summary>
        /// Completion handler for an asynchronous send whose state is the SendPacket; Send in this
        /// file sends synchronously and does not use it. A short send counts as a failure, and the
        /// packet is released only when every byte went out. OnSendError is called on success too,
        /// with SocketError.Success, and -1 marks a failure that was not a SocketException.
        /// </summary>
        public void SendCallback(IAsyncResult asyncResult)
        {
            SocketError errorCode = SocketError.Success;
            SendPacket sendPacket = null;

            try
            {
                // get packet
                sendPacket = (SendPacket)asyncResult.AsyncState;

                // send all
                int sum = m_socket.EndSend(asyncResult, out errorCode);
                if (sum < sendPacket.GetBufferSize())
                {
                    throw new ArgumentException("fail to send packet all size.");
                }

                // success
                sendPacket.Release();
            }
            catch (SocketException socketException)
            {
                errorCode = socketException.SocketErrorCode;
            }
            catch
            {
                errorCode = (SocketError)(-1);
            }

            // check error
            if (errorCode != SocketError.Success)
            {
                Deactivate();
            }

            OnSendError(errorCode, sendPacket);
        }

        public virtual void OnSendError(SocketError error, SendPacket sendPacket)
        {
        }

        #endregion

        /// <summary>
        /// Received bytes are appended at m_receiveBufferOffset, and the first two bytes of the
        /// buffer hold the size of the next packet, counting those two bytes. Each complete packet
        /// is copied into a pooled ReceivePacket, checked, queued, and the remainder is shifted to
        /// the front. Example: with 40 bytes held and packets of 18 and 26, the first is taken, 22
        /// bytes move to the front, and 26 &gt; 22 stops the loop. At most 50 packets are cut per
        /// callback. Zero bytes, meaning the peer closed, or any exception, such as a failed hash,
        /// deactivates.
        /// </summary>
        public void ReceiveCallback(IAsyncResult asyncResult)
        {
            int sum = 0;

            try
            {
                // end
                sum = m_socket.EndReceive(asyncResult);
                
                if (sum > 0)
                {
                    m_receiveBufferOffset += sum;

                    // header 체크
                    if (m_receiveBufferOffset > 2)
                    {
                        int sumCount = 0;
                        while (sumCount++ < 50)
                        {
                            // 크기 읽기
                            UInt16 size = BitConverter.ToUInt16(m_receiveBuffer, 0);
                            // A size of 0 would never consume bytes and would loop, so it is
                            // rejected.
                            if (0 == size)
                            {
                                throw new System.ArgumentException("packet size is 0");
                            }                                                        

                            // 크기보다 도착한 크기가 작으면 패스
                            if (m_receiveBufferOffset < size)
                            {
                                break;
                            }

                            // 각 패킷에 할당
                            ReceivePacket packet = ReceivePacket.Create();
                            packet.Init();
                            // Copies the bytes into the packet's own stream, so shifting the
                            // shared buffer afterwards does not disturb it.
                            packet.SetBuffer(m_receiveBuffer, 0, size);
                            packet.ReadHeaderWithDecrypt();

                            // 앞으로 당기고
                            if (m_receiveBufferOffset - size > 0)
                            {
                                // Buffer.BlockCopy handles the overlapping source and destination
                                // correctly.
                                System.Buffer.BlockCopy(m_receiveBuffer, size, m_receiveBuffer, 0, m_receiveBufferOffset - size);
                            }

                            // 받은 패킷 저장
                            lock (m_receivePacketList)
                            {
                                m_receivePacketList.AddLast(packet);
                            }

                            // 오프셋 감소
                            m_receiveBufferOffset -= size;
                            if (m_receiveBufferOffset <= 0)
                            {
                                break;
                            }
                        }
                    }

                    // receive more                    
                    m_socket.BeginReceive(m_receiveBuffer, m_receiveBufferOffset, m_receiveBufferSize - m_receiveBufferOffset, SocketFlags.None, ReceiveCallback, this);
                }
                else
                {
                    Deactivate();
                }
            }
            catch
            {
                Deactivate();
            }
        }

        /// <summary>
        /// A new stream starts with a header, so the offset resets to 0. Receiving starts before
        /// the state is recorded so early data is captured. OnActivate is not called here; it comes
        /// from OnAuth when the server's Auth reply is processed in Update.
        /// </summary>
        public void Activate()
        {
            // active now, on a new stream
            m_receiveBufferOffset = 0;
            if (m_socket.Connected == true)
            {
                m_socket.BeginReceive(m_receiveBuffer, m_receiveBufferOffset, m_receiveBufferSize - m_receiveBufferOffset, SocketFlags.None, ReceiveCallback, this);
            }

            lock (m_receivePacketList)
            {
                m_nextActive = true;
                m_changedActive = true;
            }
            
            SendAuth();
        }

        /// <summary>
        /// Can run on any thread: the connect thread, socket callbacks or the owner. It disconnects
        /// and then records a pending inactive state for Update.
        /// </summary>
        public void Deactivate()
        {
            Disconnect();

            // Dispose lets the list go; a receive still pending then ends here with nothing to mark.
            LinkedList<ReceivePacket> receivePacketList = m_receivePacketList;
            if (receivePacketList == null)
            {
                return;
            }

            lock (receivePacketList)
            {
                m_nextActive = false;
                m_changedActive = true;
            }
        }

        /// <summary>
        /// Sends the protocol version and the local tick count. OnAuth reads a tick value back from
        /// the reply to measure the round trip. No reply handler is registered; the reply is routed
        /// by its system id.
        /// </summary>
        void SendAuth()
        {
            SendPacket packet = SendPacket.Create();
            packet.SetID((UInt16)SystemProtocol.Auth);
            packet.Write((Int32)SystemProtocolVersion.Version);
            packet.Write(System.DateTime.Now.Ticks);
            Send(packet, null);
        }

        /// <summary>
        /// The first byte is an error code. On Success, half the round trip is taken as the one-way
        /// delay. Example: the reply comes 200 ms after the echoed tick, so the delay is 100 ms and
        /// the offset is serverTime + 100 ms - now, which GetTime adds to local time. Other codes
        /// are ignored, leaving the socket connected without OnActivate.
        /// </summary>
        void OnAuth(ReceivePacket receivePacket)
        {
            // read
            EngineErrorDefine error = (EngineErrorDefine)receivePacket.ReadByte();
            switch (error)
            {
                case EngineErrorDefine.Success:
                    {
                        Int64 sendClientTick = receivePacket.ReadInt64();
                        System.DateTime serverTime = receivePacket.ReadDateTime();
                        System.TimeSpan delayTime = new TimeSpan((System.DateTime.Now.Ticks - sendClientTick) / 2);
                        m_differTime = serverTime + delayTime - System.DateTime.Now;

                        OnActivate();
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
        }

        protected System.TimeSpan m_differTime = TimeSpan.Zero;
        /// <summary>
        /// Connect timeout in milliseconds.
        /// </summary>
        Int32 m_connectTimeOut = 10000; // 10 second to timeout
        AutoResetEvent m_connectEvent = new AutoResetEvent(false); 

        /// <summary>
        /// Larger than 65535, the most a UInt16 size header can state, so any complete packet fits
        /// in the buffer.
        /// </summary>
        public const Int32 m_receiveBufferSize = 81920;
        protected Socket m_socket;
        byte[] m_receiveBuffer;
        /// <summary>
        /// Count of received bytes not yet cut into packets; they always sit at the start of
        /// m_receiveBuffer.
        /// </summary>
        Int32 m_receiveBufferOffset;

        /// <summary>
        /// Read by IsActive. m_nextActive and m_changedActive hold a pending change written under
        /// the list lock by Activate and Deactivate and applied by Update.
        /// </summary>
        bool m_active;
        bool m_nextActive;
        bool m_changedActive;

        /// <summary>
        /// Queue from the receive thread to Update; it is also the lock object for the active
        /// flags.
        /// </summary>
        LinkedList<ReceivePacket> m_receivePacketList;
        Thread m_connectThread;
        IPEndPoint m_serverIP;

        Dictionary<UInt16, ProcessPacketFunction> m_packetProcessFunctionMap;

        volatile bool m_auth;
        /// <summary>
        /// Maps a packet unique to a one-shot reply handler; filled by Send, consumed in
        /// ProcessPacket and cleared by Disconnect.
        /// </summary>
        protected Dictionary<Int32, ProcessPacketFunction> m_uniquePacketFunctionMap;
    }
}
