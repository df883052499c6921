// Stand-in for the USB display device, which is hardware: it listens on 127.0.0.1 at the port
// where adb's forward would land, keeps every frame it receives for its caller to look at and
// answers each with 8 bytes: for command 47 (the noise query) its noise reading as text,
// otherwise the first 8 bytes of the frame. The program sends a frame and waits for the answer,
// so each read is taken as one frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SoldeRo.Stubs
{
    public sealed class DisplayDevice : IDisposable
    {
        private const int NoiseQuery = 47;
        private readonly TcpListener listener;
        private readonly List<byte[]> frames = new List<byte[]>();
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public DisplayDevice(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The reading the device answers the noise query with.
        /// </summary>
        public string Noise { get; set; } = "";

        public List<byte[]> Frames
        {
            get
            {
                lock (frames)
                {
                    return new List<byte[]>(frames);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                clients.ForEach(client => client.Close());
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[4096];
                int length;
                while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] frame = new byte[length];
                    Array.Copy(buffer, frame, length);
                    lock (frames)
                    {
                        frames.Add(frame);
                    }
                    byte[] answer = new byte[8];
                    byte[] source = length > 5 && frame[5] == NoiseQuery ? Encoding.ASCII.GetBytes(Noise) : frame;
                    Array.Copy(source, answer, Math.Min(8, source.Length));
                    stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception)
            {
                // The connection was closed.
            }
        }
    }
}
