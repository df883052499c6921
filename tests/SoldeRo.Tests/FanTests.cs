/*
 * Seeds the Ols stub's static register file as a Super I/O chip's firmware would, then checks the
 * fan speeds that WinRingHelperNCT5532D and WinRingHelperNCT6102D read through it. The hardware
 * monitor's base sits in registers 0x60 and 0x61 of logical device 0x0b behind configuration port
 * 0x2e. Its registers are reached through the index port at base + 5, per bank. Each test writes
 * its own base before reading.
 */
using LibreHardwareMonitor.Hardware;
using Xunit;

namespace SoldeRo.Tests
{
    /// <summary>
    /// Fan speeds read from the Super I/O chip's registers. Both helpers find the hardware monitor
    /// through the same configuration registers, so these run in one class.
    /// </summary>
    public class FanTests
    {
        private const ushort ConfigPort = 0x2e;
        private const byte HardwareMonitor = 0x0b;

        private static void PutBase(ushort address)
        {
            // The high byte goes in 0x60 and the low byte in 0x61, so 0x0290 puts 0x02 and 0x90.
            Ols.PutRegister(ConfigPort, HardwareMonitor, 0x60, (byte)(address >> 8));
            Ols.PutRegister(ConfigPort, HardwareMonitor, 0x61, (byte)address);
        }

        [Fact]
        public void Nct5532dReadsCpuAndSystemFansFromBank4()
        {
            // Base 0x0290 gives index port 0x0295; 0x05DC in c0/c1 is 1500, and 0x0384 in c2/c3 is
            // 900.
            PutBase(0x0290);
            Ols.PutRegister(0x0295, 4, 0xc0, 0x05);
            Ols.PutRegister(0x0295, 4, 0xc1, 0xdc);
            Ols.PutRegister(0x0295, 4, 0xc2, 0x03);
            Ols.PutRegister(0x0295, 4, 0xc3, 0x84);
            // A different high byte in bank 0 makes a read that skips selecting bank 4 return the
            // wrong speed.
            Ols.PutRegister(0x0295, 0, 0xc0, 0x7f);

            Assert.Equal(1500, WinRingHelperNCT5532D.GetData(1));
            Assert.Equal(900, WinRingHelperNCT5532D.GetData(2));
            Assert.Equal(0, WinRingHelperNCT5532D.GetData(3));
        }

        [Fact]
        public void Nct6102dReadsCpuAndSystemFansFromBank0AndAllOnesReadsZero()
        {
            PutBase(0x0a20);
            Ols.PutRegister(0x0a25, 0, 0x30, 0x04);
            Ols.PutRegister(0x0a25, 0, 0x31, 0xb0);
            // 0xFFFF in 0x32/0x33 must read as speed 0, not 65535; 0x04B0 in 0x30/0x31 is 1200.
            Ols.PutRegister(0x0a25, 0, 0x32, 0xff);
            Ols.PutRegister(0x0a25, 0, 0x33, 0xff);

            Assert.Equal(1200, WinRingHelperNCT6102D.GetData(1));
            Assert.Equal(0, WinRingHelperNCT6102D.GetData(2));
            Assert.Equal(0, WinRingHelperNCT6102D.GetData(0));
        }
    }
}
