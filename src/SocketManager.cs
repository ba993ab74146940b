using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SocketManager : MonoBehaviour
{
    public static SocketManager 单例;

    public string ip = "203.0.113.10";
    public int port = 10003;
    private Socket 服务器;
    private IPEndPoint 服务器地址;
    byte[] message;

    private bool 是否连接成功;
    public string 所有玩家数据;

    private void Awake() {
		if (单例 == null) {
			单例 = this;
		} else {
            Destroy(gameObject);
		}
	}

	void Start()
    {
        #region 创建socket对象

        服务器 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        IPAddress ipAddr = IPAddress.Parse(ip);

        服务器地址 = new IPEndPoint(ipAddr, port);

		#endregion

        #region 开始接收数据

        // Made before connecting: HandlerConnect can run at once and receives into it.
        message = new byte[服务器.ReceiveBufferSize];

		#endregion

		#region 开始连接服务端

		// The connection is asynchronous, so sends are ignored until HandlerConnect sets 是否连接成功.
		服务器.BeginConnect(服务器地址, HandlerConnect, 服务器);
        #endregion
	}

	/// <summary>
	/// Signs off and closes on pause, and connects again on resume. Unity also sends a resume to each
	/// object as it starts, before Start, so only a socket that was opened before is reopened.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (pause) {
			游戏退出逻辑();
		} else if (服务器 != null) {
			Start();
		}
	}

	private void OnDestroy() {
		游戏退出逻辑();
	}

	private void OnApplicationQuit() {
		游戏退出逻辑();
	}

	public void 游戏退出逻辑() {
		// Sends the sign-off before clearing the flag, because sending is skipped once 是否连接成功 is
		// false.
		向服务器发送消息("下线了");
		是否连接成功 = false;
		if (服务器 != null) {
			服务器.Close();
		}
	}

	//连接服务端后的委托回调
	void HandlerConnect(IAsyncResult iar) {
		//判断是否连接成功
		if (服务器.Connected) {
			// Runs on a thread-pool thread, so only thread-agnostic work and plain fields belong
			// here.
			是否连接成功 = true;
			Debug.Log("异步连接成功");
			服务器.BeginReceive(message, 0, message.Length, SocketFlags.None, HandlerReceive, 服务器);
		}
		else
        {
			Debug.Log("服务器受到黑客攻击");
        }
	}

	//向服务端发送消息时的消息
	public void 向服务器发送消息(string str) {
		if (!是否连接成功) {
			return;
		}

		byte[] sendBytes = Encoding.UTF8.GetBytes(str);

        try
        {
            服务器.BeginSend(sendBytes, 0, sendBytes.Length, SocketFlags.None, HandlerSend, 服务器);
		}
        catch
        {
            Debug.Log("消息发送失败...服务器被黑客攻击中");
        }
    }
    //发送消息后的回调
    void HandlerSend(IAsyncResult iar)
    {
    }

    //接受消息的回调
    private void HandlerReceive(IAsyncResult iar) {
        //获取数据长度
        int leng = 服务器.EndReceive(iar);
        //有效数据为0，结束此次处理
        if (leng == 0) {
            // Zero bytes means the peer closed the connection, so receiving stops for good.
            return;
        }

        //提取有效数据并解码
        // Only the latest chunk is kept. A reply bigger than the buffer, or one split across
        // reads, lands as separate pieces that overwrite each other.
        所有玩家数据 = System.Text.Encoding.UTF8.GetString(message, 0, leng);

        //重置存储数据的字节数组且继续接收消息
        message = new byte[服务器.ReceiveBufferSize];
        服务器.BeginReceive(message, 0, message.Length, SocketFlags.None, HandlerReceive, 服务器);
    }
}
