/*
 * Runs the two socket clients, ADBFileHelper and AsyncTCPClient, against DisplayDevice, a listener
 * on the server port from the settings. The tests check the last entry of its Frames and the bytes
 * each client returns. One device serves every test of the class through DeviceFixture. Tests that
 * point a client's static port and socket at a free port put them back in finally, because the
 * next test may run in any order and must reach the device again.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SoldeRo.Stubs;
using Xunit;

namespace SoldeRo.Tests
{
    /// <summary>
    /// The class fixture builds one device before the first test of DeviceTests and disposes it
    /// after the last, so every test talks to the same listener.
    /// </summary>
    public sealed class DeviceFixture : IDisposable
    {
        /// <summary>
        /// Listens where the adb port forward of the settings would land.
        /// </summary>
        public DisplayDevice Device { get; } = new DisplayDevice(Convert.ToInt32(XmlHelper.GetServerPort()));

        public void Dispose()
        {
            Device.Dispose();
        }
    }

    /// <summary>
    /// What reaches the display over the socket. ADBFileHelper shares one socket, so these run in
    /// one class, one after another.
    /// </summary>
    public class DeviceTests : IClassFixture<DeviceFixture>
    {
        private readonly DisplayDevice device;

        public DeviceTests(DeviceFixture fixture)
        {
            device = fixture.Device;
        }

        [Fact]
        public void ReadingsPushedWithPushFanDataArriveAsTheDeviceExpects()
        {
            // The seven readings after the first argument go out as little-endian 16-bit words:
            // 456 is C8 01, -5 is FB FF and 1500 is DC 05. The first argument 0 shows as 1 at byte
            // 4, and the command is 21.
            byte[] answer = ADBFileHelper.sendData(ADBFileHelper.PushFanData(0, 456, 512, -5, 1234, 1500, 237, 640));

            byte[] frame = device.Frames.Last();
            Assert.Equal(new byte[]
            {
                0xAA, 0xF5, 17, 0, 1, 21,
                0xC8, 0x01, 0x00, 0x02, 0xFB, 0xFF, 0xD2, 0x04, 0x00, 0xDC, 0x05, 0xED, 0x00, 0x80, 0x02,
                FrameTests.Checksum(frame)
            }, frame);
            // The answer is eight bytes long, here the first eight bytes of the frame the device
            // got.
            Assert.Equal(frame.Take(8), answer);
        }

        [Fact]
        public void NoiseQueryComesBackAsTheDeviceReading()
        {
            // Set before sending, so the answer to the query frame carries this text.
            device.Noise = "42.5";

            byte[] answer = ADBFileHelper.sendData(ADBFileHelper.SetOpenOrClose(0, 47, 0));

            // The answer is read as text with its trailing zero bytes dropped.
            Assert.Equal("42.5", Encoding.Default.GetString(answer).TrimEnd('\0'));
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port; stopping the listener at once leaves
            // nothing there, so a connect to that port is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void SendingWithNoDeviceListeningReturnsZerosAndDoesNotThrow()
        {
            // Saved so that finally can point the shared client back at the device.
            int port = ADBFileHelper.port;
            ADBFileHelper.port = FreePort();
            // A fresh socket makes the call connect anew, this time to the free port.
            ADBFileHelper._sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // With no listener, sendData returns eight zero bytes instead of throwing, and
                // sendOperationData returns without an exception.
                Assert.Equal(new byte[8], ADBFileHelper.sendData(ADBFileHelper.SetOTA()));
                ADBFileHelper.sendOperationData(ADBFileHelper.SetOpenOrClose(0, 36, 1));
            }
            finally
            {
                ADBFileHelper.port = port;
                // Another new socket, so later tests connect to the restored port from a socket
                // that has not failed.
                ADBFileHelper._sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
        }

        [Fact]
        public void AsyncTcpClientReachesTheDeviceAndBringsBackItsAnswer()
        {
            byte[] version = ADBFileHelper.GetOTAVersion();

            // AsyncTCPClient returns a 1024-byte buffer: the device's answer, here the frame
            // itself, followed by zeros.
            byte[] answer = AsyncTCPClient.sendData(version);

            Assert.Equal(version, device.Frames.Last());
            Assert.Equal(version.Concat(new byte[1024 - version.Length]), answer);
        }

        [Fact]
        public void AsyncTcpClientConnectsAgainOnceTheForwardIsListening()
        {
            AsyncTCPClient.port = FreePort();
            AsyncTCPClient._sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // Unlike ADBFileHelper, AsyncTCPClient passes the refusal on as a SocketException.
                var refused = Assert.ThrowsAny<SocketException>(() => AsyncTCPClient.sendData(ADBFileHelper.SetOTA()));
                Assert.Equal(SocketError.ConnectionRefused, refused.SocketErrorCode);
            }
            finally
            {
                // Only the port is restored and the refused socket stays, so the send below passes
                // only if sendData can connect again after a refusal.
                AsyncTCPClient.port = ADBFileHelper.port;
            }

            byte[] version = ADBFileHelper.GetOTAVersion();
            Assert.Equal(version, AsyncTCPClient.sendData(version).Take(version.Length));
        }

        private static bool Released(Socket socket)
        {
            // Up to 50 checks 100 ms apart, which gives the receive loop about five seconds to
            // close the socket.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    // Available throws ObjectDisposedException once the socket is disposed, and
                    // that is taken as the sign it was released.
                    _ = socket.Available;
                }
                catch (ObjectDisposedException)
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void ReceiveLoopsEndAndReleaseTheSocketWhenTheDeviceHangsUp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // Both clients' receive loops are checked the same way, each on its own socket.
                foreach (Action<Socket> receive in new Action<Socket>[] { ADBFileHelper.AsynRecive, AsyncTCPClient.AsynRecive })
                {
                    var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    socket.Connect(listener.LocalEndpoint);
                    // The loop starts before the server side is accepted; the connect has already
                    // completed through the listener's backlog.
                    receive(socket);
                    // Accepting and closing at once is the device hanging up, which the loop sees
                    // as the end of the stream.
                    listener.AcceptSocket().Close();

                    Assert.True(Released(socket));
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
