using System;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using SoldeRo;

namespace SoldeRo
{
    public class AsyncTCPClient
    {
        public static int port = Convert.ToInt32(XmlHelper.GetServerPort());

        /// <summary>
        /// Replaced with a new socket in sendData when a connect attempt throws.
        /// </summary>
        public static Socket _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        public static byte[] sendData(byte[] cmd)
        {
            // No ReceiveTimeout is set, so Receive blocks until data arrives or the connection
            // ends.
            byte[] data = new byte[1024];
            try
            {
                if (!_sock.Connected)
                {
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
            }
            catch (Exception ex)
            {
                if (_sock.Connected)
                {
                    _sock.Shutdown(SocketShutdown.Both);
                }
                _sock.Close();
                _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Reconnects once; if this Connect also throws, the exception leaves sendData and
                // the log line below is skipped.
                _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                LogHelper.Error(ex.Message + ex.StackTrace);
            }
            try
            {
                _sock.Send(cmd);
                _sock.Receive(data);
            }
            catch (Exception ex)
            {
                if ((ex as System.ComponentModel.Win32Exception ?? ex.InnerException as System.ComponentModel.Win32Exception) is { } win32Ex)
                {
                    int errCode = win32Ex.ErrorCode;
                    if (errCode == 10057)
                    {
                    }
                    else if (errCode != 10053)
                    {
                        LogHelper.Error("设备连接发送错误：" + ex.StackTrace);
                    }
                }
            }
            return data;
        }
        //异步请求数据
        public static void AsynConnect(byte[] data)
        {
            // Loops only while BeginConnect throws synchronously: it then re-runs
            // ADBHelper.ConnectDevice to restore the forward and tries again, and that retrying
            // has no limit.
            while (true)
            {
                try
                {
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);
                    Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    client.BeginConnect(endPoint, asyncResult =>
                    {
                        try
                        {
                            client.EndConnect(asyncResult);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error("设备未连接：" + ex.StackTrace);
                            client.Close();
                            return;
                        }
                        // Sending and receiving start only after a successful connect; a failed
                        // connect closes the socket and is not retried.
                        AsynSend(client, data);
                        AsynRecive(client);

                    }, null);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("设备连接发送错误：" + ex.StackTrace);
                    ADBHelper.ConnectDevice();
                    continue;
                }
                break;
            }
        }

        public static void AsynSend(Socket socket, byte[] data)
        {
            // A null socket or null data is ignored without logging.
            if (socket == null || data == null) return;
            try
            {
                socket.BeginSend(data, 0, data.Length, SocketFlags.None, asyncResult =>
                {
                    try
                    {
                        socket.EndSend(asyncResult);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Info("异常信息：" + ex.Message);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                LogHelper.Info("异常信息：{0}" + ex.Message);
            }
        }

        /// <summary>
        /// Received data is discarded. Each completion re-arms the receive with a new 1024-byte
        /// buffer, until the device closes the connection; the socket is then closed.
        /// </summary>
        public static void AsynRecive(Socket socket)
        {
            byte[] data = new byte[1024];
            try
            {
                socket.BeginReceive(data, 0, data.Length, SocketFlags.None, asyncResult =>
                {
                    try
                    {
                        if (socket.EndReceive(asyncResult) > 0)
                        {
                            AsynRecive(socket);
                        }
                        else
                        {
                            socket.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Info("异常信息：" + ex.Message);
                        socket.Close();
                    }
                }, null);
            }
            catch (Exception ex)
            {
                LogHelper.Info("异常信息："+ex.Message);
            }
        }
    }
}
