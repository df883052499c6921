/*
 * Checks that DeviceConnectStatus picks its connected and not-connected texts from StatusKey: 0
 * gives the Chinese texts and 1 the English ones, even when the key changes after construction.
 */
using SoldeRo.Model;
using Xunit;

namespace SoldeRo.Tests
{
    public class ConnectStatusTests
    {
        [Fact]
        public void ConnectionTextsFollowTheLanguage()
        {
            var status = new DeviceConnectStatus { StatusKey = 0 };
            Assert.Equal("设备已连接", status.StatusConnect);
            Assert.Equal("设备未连接", status.StatusNoConnect);

            status.StatusKey = 1;
            Assert.Equal("Connected", status.StatusConnect);
            Assert.Equal("Not Connected", status.StatusNoConnect);
        }
    }
}
