// Stand-in for the Ols port-I/O driver wrapper (it needs a Windows kernel driver). It keeps a
// register file in memory behind index/data port pairs: writing a register number to an index
// port and then reading or writing the port after it reaches that register. Each pair has a
// select register that picks the bank (the logical device, register 0x07, on the configuration
// pairs 0x2e and 0x4e; the bank, register 0x4e, on a hardware-monitor pair), and registers are
// kept per bank.
using System.Collections.Generic;

namespace LibreHardwareMonitor.Hardware
{
    public enum OlsStatus
    {
        NO_ERROR = 0
    }

    public class Ols
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<(ushort, byte, byte), byte> Registers = new Dictionary<(ushort, byte, byte), byte>();
        private static readonly Dictionary<ushort, byte> SelectedIndex = new Dictionary<ushort, byte>();
        private static readonly Dictionary<ushort, byte> SelectedBank = new Dictionary<ushort, byte>();

        public uint GetStatus()
        {
            return (uint)OlsStatus.NO_ERROR;
        }

        public void DeinitializeOls()
        {
        }

        /// <summary>
        /// Puts a value into a register of the pair whose index port is indexPort, in the given
        /// bank (logical device), as the chip's firmware would.
        /// </summary>
        public static void PutRegister(ushort indexPort, byte bank, byte register, byte value)
        {
            lock (Gate)
            {
                Registers[(indexPort, bank, register)] = value;
            }
        }

        public void WriteIoPortByte(ushort port, byte value)
        {
            lock (Gate)
            {
                ushort indexPort = (ushort)(port - 1);
                if (!SelectedIndex.TryGetValue(indexPort, out byte register))
                {
                    SelectedIndex[port] = value;
                    return;
                }
                if (register == SelectRegister(indexPort))
                {
                    SelectedBank[indexPort] = value;
                }
                Registers[(indexPort, Bank(indexPort), register)] = value;
            }
        }

        public byte ReadIoPortByte(ushort port)
        {
            lock (Gate)
            {
                ushort indexPort = (ushort)(port - 1);
                if (!SelectedIndex.TryGetValue(indexPort, out byte register))
                {
                    return 0xff;
                }
                Registers.TryGetValue((indexPort, Bank(indexPort), register), out byte value);
                return value;
            }
        }

        private static byte SelectRegister(ushort indexPort)
        {
            return (byte)(indexPort == 0x2e || indexPort == 0x4e ? 0x07 : 0x4e);
        }

        private static byte Bank(ushort indexPort)
        {
            SelectedBank.TryGetValue(indexPort, out byte bank);
            return bank;
        }
    }
}
