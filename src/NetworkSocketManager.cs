/*
 * Connects a TCP client to the loopback address and runs a background thread that reads bytes into
 * Cache. That thread decodes packets through Tools, unwraps two JSON layers (a ReEnNetModel whose
 * d field holds a ReNetModel), and enqueues the result. FixedUpdate, on Unity's main thread,
 * dequeues at most one message per fixed step and hands it to GetMessage, which dispatches by
 * code. Sending runs the other way: a NetModle is serialized, wrapped in a signed, timestamped
 * EnNetModel, framed by Tools.EncodePacket, and written to the socket. reNetlist is the only state
 * shared between threads and is guarded by lock; Init must run before any Send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class NetworkSocketManager : MonoBehaviour
{

    /// <summary>
    /// Received bytes not yet decoded into a packet; filled and read only on the receive thread.
    /// </summary>
    public List<byte> Cache = new List<byte>();

    /// <summary>
    /// 接受消息队列
    /// </summary>
    public Queue<ReNetModel> reNetlist = new Queue<ReNetModel>();
    /// <summary>
    /// 客户端服务端的连接
    /// </summary>
    public static Socket clientsocket;
    /// <summary>
    /// 开启消息线程
    /// </summary>
    public Thread Clientthread;
    /// <summary>
    /// 服务器端口
    /// </summary>
    public static int Port = 1234;

    public void Init()
    {
        // Blocking Connect throws if nothing is listening on Port, in which case the receive
        // thread is never started.
        clientsocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPEndPoint clientipe = new IPEndPoint(IPAddress.Parse("127.0.0.1"), Port);
        clientsocket.Connect(clientipe);
        Clientthread = new Thread(new ThreadStart(ClientServer));
        // A background thread does not keep the process alive when the application quits.
        Clientthread.IsBackground = true;
        Clientthread.Start();
        //解决重连
        StopCoroutine("Anew");
    }




    /// <summary>  
    /// 客户端控制器
    /// </summary>
    public void StartReceive()
    {
        //1.取出包体长度

        byte[] bytes = Tools.DecodePackets(ref Cache);
        // When DecodePackets returns null, nothing is queued and decoding waits for a later read.
        if (bytes == null)
            return;
        print("接收客户端消息" + Encoding.UTF8.GetString(bytes, 0, bytes.Length));
        ReEnNetModel reEnNetModel = Newtonsoft.Json.JsonConvert.DeserializeObject<ReEnNetModel>(Encoding.UTF8.GetString(bytes, 0, bytes.Length));

        // The outer envelope's d field is itself a JSON string, so it is deserialized a second
        // time into the real message.
        ReNetModel reNetModel = Newtonsoft.Json.JsonConvert.DeserializeObject<ReNetModel>(reEnNetModel.d);
        // Locked because FixedUpdate dequeues from this queue on the main thread while this method
        // runs on the receive thread.
        lock (reNetlist)
        {
            reNetlist.Enqueue(reNetModel);
        }


    }

    //接收放
    public void ClientServer()
    {

        while (true)
        {
            // SocketException and ObjectDisposedException end the loop; any other exception, such
            // as a JSON parse failure, is ignored and reading continues.
            try
            {

                // At most 100 bytes per read, so a 250-byte packet needs at least three reads to
                // accumulate in Cache.
                byte[] readBuffer = new byte[100];
                int num = clientsocket.Receive(readBuffer);
                // Receive returns 0 when the peer has closed the connection, which ends the
                // thread.
                if (num == 0)
                { break; }//断连判断
                Console.WriteLine(num);
                byte[] received = new byte[num];
                Array.Copy(readBuffer, received, num);
                Cache.AddRange(received);
                StartReceive();
            }
            catch (SocketException e)
            {
                Debug.LogWarning(e.Message);
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch
            {
            }
        }


    }

    /// <summary>
    ///   消息传送
    /// </summary>
    private void FixedUpdate()
    { Debug.Log("NSM1");
        // Only one message is handled per call, so three queued messages take three fixed steps.
        ReNetModel next = null;
        lock (reNetlist)
        {
            if (reNetlist.Count > 0)
            {
                next = reNetlist.Dequeue();
            }
        }
        if (next != null)
        {
            GetMessage(next);
        }
    }
    /// <summary>
    /// Entry point of the send chain: code and text become a NetModle, then JSON, then a signed
    /// envelope, then a framed packet.
    /// </summary>
    public void Send(int OpCpde, string Message)
    {
        print(Message);

        NetModle modle = new NetModle();
        modle.c = OpCpde;
        modle.m = Message;
        Send(modle);

    }
    public void Send(NetModle netModle)
    {
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(netModle);

        Send(json);

    }

    /// <summary>
    /// 发送消息加密  json序列化后的NetModel
    /// </summary>
    public void Send(string message)
    {
        EnNetModel enNetModel = new EnNetModel();
        enNetModel.t = Tools.GetTimestamp();
        enNetModel.d = message;
        // The version and platform passed to Encryption are the same values written to v and p
        // below.
        enNetModel.s = Tools.Encryption(enNetModel.d, enNetModel.t, "v1", "Android", "YOUR_SIGN_KEY");
        enNetModel.v = "v1";
        enNetModel.p = "Android";
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(enNetModel);
        print("发送给服务器的消息" + json);
        byte[] jsonData = Tools.EncodePacket(Encoding.UTF8.GetBytes(json));
        // Synchronous send on the caller's thread; clientsocket is null until Init has run.
        clientsocket.Send(jsonData);
    }
    private void OnDestroy()
    {
        if (Clientthread != null)
        {
            Clientthread.Interrupt();
            Clientthread.Abort();
        }
        if (clientsocket != null)
        {
            clientsocket.Close();
        }

    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void OnApplicationQuit()
    {
        SocketQuit();

    }

    private void SocketQuit()
    {
        if (Clientthread != null)
        {
            Clientthread.Interrupt();
            Clientthread.Abort();
        }
        if (clientsocket != null)
        {
            clientsocket.Close();
        }
    }

    /// <summary>
    /// 判断是否已连接
    /// </summary>
    private bool IsSocketConnected()
    {
        // Sends zero bytes in non-blocking mode: success or native error 10035 counts as
        // connected, any other socket error as disconnected, and a null socket as disconnected.
        bool blockingState = true;
        try
        {
            bool blockingState2 = clientsocket.Blocking;
            try
            {
                byte[] tmp = new byte[1];
                clientsocket.Blocking = false;
                clientsocket.Send(tmp, 0, 0);
                blockingState = true;
            }
            catch (SocketException e)
            {
                if (e.NativeErrorCode.Equals(10035))
                {
                    blockingState = true;
                }
                else
                {
                    blockingState = false;
                }
            }

            finally
            {
                // Restores the caller's blocking mode whether or not the probe threw.
                clientsocket.Blocking = blockingState2;
            }
        }
        catch (NullReferenceException ex)
        {
            blockingState = false;
        }


        return blockingState;

    }

    /// <summary>
    /// Tears down the socket and thread, reconnects through Init, then waits five seconds.
    /// </summary>
    public IEnumerable Anew()
    {
        clientsocket.Close();
        Clientthread.Interrupt();
        Clientthread.Abort();
        Init();
        yield return new WaitForSeconds(5);
    }

    public  void GetMessage(ReNetModel reNetModel) {
        // Only code 1001 is handled: its m field is parsed as another ReNetModel and logged; other
        // codes are dropped.
        switch (reNetModel.c) {
            case 1001:
                Debug.Log(Newtonsoft.Json.JsonConvert.DeserializeObject<ReNetModel>(reNetModel.m));
                break;
        }
    }
}
