using SoldeRo;
using System;
using System.Text;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Net.Sockets;
using System.Net;

namespace SoldeRo
{
    public class ADBFileHelper
    {
        /// <summary>
        /// Read once, when the class is first used, so a later change to the configured port is not
        /// picked up by this class.
        /// </summary>
        public static int port = Convert.ToInt32(XmlHelper.GetServerPort());

        /// <summary>
        /// Shared by sendData and sendOperationData; after a failed connect either method swaps in
        /// a new unconnected socket, so callers should not keep their own reference to it.
        /// </summary>
        public static Socket _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        public static byte[] sendData(byte[] cmd)
        {
            // Only the first 8 bytes of a reply are read, and bytes not filled stay zero, so an
            // all-zero result can mean either a zero reply or no reply at all.
            byte[] data = new byte[8];
            try
            {
                // Connect either succeeds, which ends the loop, or throws into the catch, so each
                // call makes one connect attempt.
                while (!_sock.Connected)
                {
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if (_sock.Connected)
                    {
                        _sock.Shutdown(SocketShutdown.Both);
                    }
                    _sock.Close();
                    // The new socket is left unconnected, so the Send below fails and is handled
                    // by the second catch; the next call tries to connect again.
                    _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                catch (Exception)
                {
                }
            }
            try
            {
                // Receive waits at most 3000 ms; a late reply raises a socket error that is logged
                // below.
                _sock.ReceiveTimeout = 3000;
                _sock.Send(cmd);
                // Receive returns with whatever has arrived, up to 8 bytes; any longer reply stays
                // in the socket and is read by the next call.
                _sock.Receive(data);
            }
            catch (Exception ex)
            {
                // SocketException derives from Win32Exception, so socket errors match here
                // directly; exceptions of other types are swallowed without logging.
                if ((ex as System.ComponentModel.Win32Exception ?? ex.InnerException as System.ComponentModel.Win32Exception) is { } win32Ex)
                {
                    int errCode = win32Ex.ErrorCode;
                    // Winsock codes 10057 (socket not connected) and 10053 (connection aborted)
                    // are dropped silently; every other code is logged with its stack trace.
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

        /// <summary>
        /// Received bytes are discarded. Each completion starts a new receive with a fresh 8-byte
        /// buffer, until the device closes the connection; the socket is then closed.
        /// </summary>
        public static void AsynRecive(System.Net.Sockets.Socket socket)
        {
            byte[] data = new byte[8];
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
                        // A failing EndReceive, for example on a reset connection, ends the
                        // receive chain and closes the socket.
                        LogHelper.Info("接收设备数据异常：" + ex.Message);
                        socket.Close();
                    }
                }, null);
            }
            catch (Exception ex)
            {
                LogHelper.Info("接收设备数据异常：" + ex.Message);
            }
        }
        /// <summary>
        /// Sends without waiting for a reply: one connect attempt, then Send, and any send error is
        /// swallowed. Unlike in sendData, the cleanup after a failed connect has no try of its own,
        /// so an exception from Shutdown or Close reaches the caller.
        /// </summary>
        public static void sendOperationData(byte[] cmd)
        {
           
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

            }
            try
            {
                _sock.Send(cmd);
            }
            catch (Exception)
            {
            }
        }

        #region 指令

        /// <summary>
        /// Builds a 39-byte frame with 6 header bytes, the file name as UTF-8 in a fixed 32-byte
        /// field, and the checksum byte; cmd selects the operation and only its low byte is sent.
        /// </summary>
        public static byte[] SetImageVideoOrDelete(int number, int cmd, string FileName)
        {
            byte[] head = { 0xAA, 0xF5 };
            // BitConverter writes bytes in the machine's byte order, so on little-endian hardware
            // these two bytes hold the low byte first (35 gives 23 00).
            byte[] len = BitConverter.GetBytes(35);

            // Only the low byte of the serial number goes into the frame, so 256 is sent as 0.
            byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(number));
            byte[] Cmd = BitConverter.GetBytes(cmd);

            byte[] data = new byte[38];
            data[0] = head[0];
            data[1] = head[1];

            data[2] = len[0];
            data[3] = len[1];
            data[4] = serialNumber[0];
            data[5] = Cmd[0];
            //命令中的数据
            byte[] space = new byte[1];
            var encode = Encoding.UTF8;
            byte[] fileNameByte = encode.GetBytes(FileName);

            // A name longer than 32 bytes is cut at byte 32, which can split a multi-byte UTF-8
            // character, and a shorter name is padded with zero bytes; for example, "a.png" fills
            // data[6..10] and leaves data[11..37] as zeros.
            for (int i = 0; i < 32; i++)
            {
                if (i > fileNameByte.Length - 1)
                {
                    data[6 + i] = space[0];
                }
                else
                {
                    data[6 + i] = fileNameByte[i];
                }
            }

            //获取校验位
            uint checkVal = CalculateCheckVal(data);
            byte[] checkValBytes = BitConverter.GetBytes(checkVal);
            //发送的数据
            byte[] dataToSend = new byte[39];
            // Copies the 38 body bytes and appends the checksum's low byte as byte 38.
            for (int i = 0; i < 39; i++)
            {
                if (i == 38)
                {
                    dataToSend[i] = checkValBytes[0];
                }
                else
                {
                    dataToSend[i] = data[i];
                }
            }
            return dataToSend;

        }

        /// <summary>
        /// 上传背景图
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type">0电脑硬件1CPU 2GPU</param>
        /// <param name="showData">0率 1温度</param>
        /// <param name="Unit">单位 ℃</param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static byte[] SetBackgroundImage(int number, int type, int showData, string Unit, string fileName)
        {
            // Allocated outside the try so that a 45-byte array is still returned if a conversion
            // throws; in that case none of its bytes have been set.
            byte[] dataToSend = new byte[45];
            try
            {
                byte[] head = { 0xAA, 0xF5 };
                byte[] len = BitConverter.GetBytes(38);
                byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(number));
                // The command byte is fixed at 34 here, while SetImageVideoOrDelete takes it from
                // the caller.
                byte[] Cmd = BitConverter.GetBytes(34);

                byte[] data = new byte[44];
                data[0] = head[0];
                data[1] = head[1];

                data[2] = len[0];
                data[3] = len[1];
                data[4] = serialNumber[0];
                data[5] = Cmd[0];

                byte[] Type = BitConverter.GetBytes(type);
                data[6] = Type[0];
                // showData takes two bytes (7 and 8), while type gets only one (byte 6).
                byte[] ShowData = BitConverter.GetBytes(showData);
                data[7] = ShowData[0];
                data[8] = ShowData[1];
                //单位
                byte[] UnitSpace = new byte[3];
                // The unit is encoded with the platform's default encoding, so a symbol such as ℃
                // may take more or fewer bytes; the result is cut or zero-padded to exactly 3
                // bytes (9 to 11).
                var encodeUnit = Encoding.Default;

                byte[] UnitByte = encodeUnit.GetBytes(Unit);

                for (int i = 0; i < 3; i++)
                {
                    if (i > UnitByte.Length - 1)
                    {
                        data[9 + i] = UnitSpace[0];
                    }
                    else
                    {
                        data[9 + i] = UnitByte[i];
                    }
                }
                //文件名
                byte[] FileNameSpace = new byte[1];
                // Unlike SetImageVideoOrDelete, the file name here uses the default encoding, not
                // UTF-8; it is cut or zero-padded to 32 bytes at 12 to 43.
                var encodeFileName = Encoding.Default;

                byte[] FileNameByte = encodeFileName.GetBytes(fileName);

                for (int i = 0; i < 32; i++)
                {
                    if (i > FileNameByte.Length - 1)
                    {
                        data[12 + i] = FileNameSpace[0];
                    }
                    else
                    {
                        data[12 + i] = FileNameByte[i];
                    }
                }

                //获取校验位
                uint checkVal = CalculateCheckVal(data);
                byte[] checkValBytes = BitConverter.GetBytes(checkVal);
                //发送的数据

                for (int i = 0; i < 45; i++)
                {
                    if (i == 44)
                    {
                        dataToSend[i] = checkValBytes[0];
                    }
                    else
                    {
                        dataToSend[i] = data[i];
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("转换数据错误：" + ex.Message);
            }
            return dataToSend;

        }

        /// <summary>
        /// Packs seven readings into a 22-byte frame with command 21. Each value keeps only its low
        /// bytes, so speed 1500 (0x05DC) is sent as DC 05, and 70000 would lose its top byte.
        /// </summary>
        public static byte[] PushFanData(int number, int surfaceTemperature, int CoreTemperature, int packageTemperature, int voltage, int speed, int CPUUsage, int MemoryUsage)
        {
            byte[] head = { 0xAA, 0xF5 };
            byte[] len = BitConverter.GetBytes(17);
            byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(number));
            byte[] Cmd = BitConverter.GetBytes(21);
            byte[] data = new byte[21];
            data[0] = head[0];
            data[1] = head[1];

            data[2] = len[0];
            data[3] = len[1];
            data[4] = serialNumber[0];
            data[5] = Cmd[0];
            //命令中的数据
            byte[] SurfaceTemperature = BitConverter.GetBytes(surfaceTemperature);
            byte[] coreTemperature = BitConverter.GetBytes(CoreTemperature);
            byte[] PackageTemperature = BitConverter.GetBytes(packageTemperature);
            byte[] Voltage = BitConverter.GetBytes(voltage);
            byte[] Speed = BitConverter.GetBytes(speed);
            byte[] cPUUsage = BitConverter.GetBytes(CPUUsage);
            byte[] memoryUsage = BitConverter.GetBytes(MemoryUsage);

            data[6] = SurfaceTemperature[0];
            data[7] = SurfaceTemperature[1];
            data[8] = coreTemperature[0];
            data[9] = coreTemperature[1];
            data[10] = PackageTemperature[0];
            data[11] = PackageTemperature[1];
            // Voltage keeps three bytes, so values up to 16,777,215 fit; the other readings keep
            // two bytes, which holds up to 65,535.
            data[12] = Voltage[0];
            data[13] = Voltage[1];
            data[14] = Voltage[2];
            data[15] = Speed[0];
            data[16] = Speed[1];
            //CPU 和内存
            data[17] = cPUUsage[0];
            data[18] = cPUUsage[1];
            data[19] = memoryUsage[0];
            data[20] = memoryUsage[1];


            //获取校验位
            uint checkVal = CalculateCheckVal(data);
            byte[] checkValBytes = BitConverter.GetBytes(checkVal);
            //发送的数据
            byte[] dataToSend = new byte[22];
            for (int i = 0; i < 22; i++)
            {
                if (i == 21)
                {
                    dataToSend[i] = checkValBytes[0];
                }
                else
                {
                    dataToSend[i] = data[i];
                }
            }
            return dataToSend;
        }
        /// <summary>
        /// Worked example with a one-byte payload: number 0, cmd 16 and operation 1 give AA F5 04
        /// 00 01 10 01. These bytes sum to 437, and 437 &amp; 0xFF = 0xB5, so the 8-byte frame ends
        /// in B5.
        /// </summary>
        public static byte[] SetOpenOrClose(int number, int cmd, int operation)
        {
            byte[] head = { 0xAA, 0xF5 };
            byte[] len = BitConverter.GetBytes(4);

            byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(number));
            byte[] Cmd = BitConverter.GetBytes(cmd);

            byte[] data = new byte[7];
            data[0] = head[0];
            data[1] = head[1];

            data[2] = len[0];
            data[3] = len[1];
            data[4] = serialNumber[0];
            data[5] = Cmd[0];
            //命令中的数据
            byte[] Operation = BitConverter.GetBytes(operation);
            data[6] = Operation[0];
            //获取校验位
            uint checkVal = CalculateCheckVal(data);
            byte[] checkValBytes = BitConverter.GetBytes(checkVal);
            //发送的数据
            byte[] dataToSend = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                if (i == 7)
                {
                    dataToSend[i] = checkValBytes[0];
                }
                else
                {
                    dataToSend[i] = data[i];
                }
            }
            return dataToSend;
        }
        /// <summary>
        /// Frame with no payload: fixed command 50, serial byte always 1 (GetserialNumber(0)), and
        /// the checksum, 7 bytes in all.
        /// </summary>
        public static byte[] SetOTA()
        {
            byte[] head = { 0xAA, 0xF5 };
            byte[] len = BitConverter.GetBytes(4);

            byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(0));
            byte[] Cmd = BitConverter.GetBytes(50);

            byte[] data = new byte[6];
            data[0] = head[0];
            data[1] = head[1];

            data[2] = len[0];
            data[3] = len[1];
            data[4] = serialNumber[0];
            data[5] = Cmd[0];

            //获取校验位
            uint checkVal = CalculateCheckVal(data);
            byte[] checkValBytes = BitConverter.GetBytes(checkVal);
            //发送的数据
            byte[] dataToSend = new byte[7];
            for (int i = 0; i < 7; i++)
            {
                if (i == 6)
                {
                    dataToSend[i] = checkValBytes[0];
                }
                else
                {
                    dataToSend[i] = data[i];
                }
            }
            return dataToSend;
        }

        /// <summary>
        /// Same 7-byte frame shape as SetOTA, with command 51.
        /// </summary>
        public static byte[] GetOTAVersion()
        {
            byte[] head = { 0xAA, 0xF5 };
            byte[] len = BitConverter.GetBytes(4);

            byte[] serialNumber = BitConverter.GetBytes(GetserialNumber(0));
            byte[] Cmd = BitConverter.GetBytes(51);

            byte[] data = new byte[6];
            data[0] = head[0];
            data[1] = head[1];

            data[2] = len[0];
            data[3] = len[1];
            data[4] = serialNumber[0];
            data[5] = Cmd[0];

            //获取校验位
            uint checkVal = CalculateCheckVal(data);
            byte[] checkValBytes = BitConverter.GetBytes(checkVal);
            //发送的数据
            byte[] dataToSend = new byte[7];
            for (int i = 0; i < 7; i++)
            {
                if (i == 6)
                {
                    dataToSend[i] = checkValBytes[0];
                }
                else
                {
                    dataToSend[i] = data[i];
                }
            }
            return dataToSend;
        }

        #endregion
        #region 校验算法
        /// <summary>
        /// 校验和算法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static uint CalculateCheckVal(byte[] str)
        {
            // Adds each byte as an unsigned value and keeps the low 8 bits, which is the sum mod
            // 256; a uint sum cannot overflow for arrays of under about 16 million bytes.
            uint sum = 0;
            foreach (byte ch in str)
            {
                sum += ch;
            }
            return sum & 0xFF;
        }
        #endregion
        public static int GetserialNumber(int number)
        {
            // Returns number + 1, so 0 gives 1 and 255 gives 256, which the builders send as byte
            // 0.
            int serialNumber = number + 1;
            if (number >= 65536)
                number = 0;
            return serialNumber;
        }
        /// <summary>
        /// 将字符串转换为十六进制字符串格式
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="encode">编码枚举</param>
        /// <returns></returns>
        private static string StringToHexString(string _str, Encoding encode)
        {
            // Spaces are removed first. Each byte gives two digits (0x0a → "0a").
            _str = _str.Replace(" ", "");
            byte[] buffer = encode.GetBytes(_str);
            string resulthex = String.Empty;
            for (int i = 0; i < buffer.Length; i++)
            {
                resulthex += buffer[i].ToString("x2");
            }
            return resulthex;
        }
        /// <summary>
        /// 取ASCii数据
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        private static string StringToHexString2(string _str, Encoding encode)
        {
            _str = _str.Replace(" ", "");
            // Expects two-character pieces separated by 'H', so "41H42" gives "0x41,0x42". A piece
            // shorter than two characters, such as the empty piece after a trailing 'H', makes
            // Substring throw.
            string[] buffer = _str.Split(new char[] { 'H' });
            string resulthex = String.Empty;
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = "0x" + buffer[i].Substring(0, 2) + ",";
                if (i == buffer.Length - 1)
                {
                    // For the last piece, only "0xNN" is kept, which drops its trailing comma.
                    buffer[i] = buffer[i].Substring(0, 4);
                }
                resulthex = resulthex + buffer[i];
            }
            return resulthex;
        }
    }
}
