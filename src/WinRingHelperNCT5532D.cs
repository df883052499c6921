using LibreHardwareMonitor.Hardware;
using System;
using System.Windows.Forms;
using System.Linq;

namespace SoldeRo
{
    /// <summary>
    /// Reads the CPU and system fan counts from the chip's hardware-monitor registers through Ols
    /// raw port I/O.
    /// </summary>
    public class WinRingHelperNCT5532D
    {
        /// <summary>
        /// Replaced on every InitializeOls call, so DeinitializeOls always acts on the instance
        /// created most recently.
        /// </summary>
        private static Ols MyOls;
        /// <summary>
        /// DataType 1 returns the CPU fan value and 2 the system fan value. Any other DataType, or
        /// a failed driver start, returns 0. Both fans are read on every call, and the driver is
        /// opened and closed each time.
        /// </summary>
        public static int GetData(int DataType)
        {
            if (!InitializeOls())
            {
                DeinitializeOls();
                return 0;
            }
            //Step 1. Set config & read
            SIOOpenConfig();
            // Register 0x07 selects the logical device. Its base address is then read with 0x60 as
            // the high byte and 0x61 as the low byte.
            SIOWriteData(0x07, 0x0b);
            byte bBuf = SIOReadData(0x61);
            ushort fBankSel = SIOReadData(0x60);
            fBankSel <<= 8;
            // Example: 0x60 = 0x02 and 0x61 = 0x90 give base 0x0290, so the index port is 0x0295
            // and the data port is 0x0296.
            fBankSel |= bBuf;

            // Config mode is left before the monitor ports are used.
            SIOCloseConfig();

            // Both fans live in bank 4. The high byte of the CPU fan is at 0xc0 and of the system
            // fan at 0xc2, each followed by its low byte.
            int CPUValue = GetAndUpdateFanSpeed((ushort)(fBankSel + 0x05), BankNo: 0x04, offset_HSB: 0xc0, offset_LSB: 0xc1);
            int SysValue = GetAndUpdateFanSpeed((ushort)(fBankSel + 0x05), BankNo: 0x04, offset_HSB: 0xc2, offset_LSB: 0xc3);
            DeinitializeOls();
            if (DataType == 1)
            {
                return CPUValue;
            }
            else if (DataType == 2)
            {
                return SysValue;
            }
            return 0;
        }
        public static bool InitializeOls()
        {
            MyOls = new Ols();
            return MyOls.GetStatus() == (uint)OlsStatus.NO_ERROR;
        }

        public static void DeinitializeOls()
        {
            MyOls.DeinitializeOls();
        }

        static ushort IO_CONFIG_INDEX = 0x2e;
        static ushort IO_CONFIG_DATA = 0x2f;
        ///<summary>
        ///Write byte to SIO Index/Data Register Pair to unlock and access config settings
        ///</summary>
        ///<returns></returns>
        public static void SIOOpenConfig()
        {
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
        }
        public static void SIOCloseConfig()
        {
            // Writing 0xaa leaves the mode entered by SIOOpenConfig.
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0xaa);
        }

        ///<summary>
        ///Write config byte to special I/O port
        ///</summary>
        ///<param name="SIOIndex"></param>
        ///<param name="SIOData"></param>
        ///<returns></returns>
        private static void SIOWriteData(byte SIOIndex, byte SIOData)
        {
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
            MyOls.WriteIoPortByte(IO_CONFIG_DATA, SIOData);
        }

        ///<summary>
        ///Read config byte from special I/O port
        ///</summary>
        ///<param name="SIOIndex"></param>
        ///<returns></returns>
        public static byte SIOReadData(byte SIOIndex)
        {
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
            return MyOls.ReadIoPortByte(IO_CONFIG_DATA);
        }

        /// <summary>
        /// Uses an index/data pair: write a register number to hwm_indexPort, then read or write
        /// hwm_indexPort + 1. The bank must be selected first because offsets are bank-relative.
        /// </summary>
        public static int GetAndUpdateFanSpeed(ushort hwm_indexPort, byte BankNo, byte offset_HSB, byte offset_LSB)
        {
            //offset_HSB = 0xc0, offset_LSB = 0xc1
            //Step 2. Select bank
            MyOls.WriteIoPortByte(hwm_indexPort, 0x4e);  // Bank Select Register                                          
            MyOls.WriteIoPortByte((ushort)(hwm_indexPort + 1), BankNo);

            //Step 3. Specify the offset of register within bank & read
            MyOls.WriteIoPortByte(hwm_indexPort, offset_LSB);

            int fValue = MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1));

            //Read HSB of fan speed
            MyOls.WriteIoPortByte(hwm_indexPort, offset_HSB);
            // Example: high byte 0x05 and low byte 0xdc give 0x05dc = 1500.
            fValue |= MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1)) << 8;

            // An all-ones read and a zero read both come back as 0, so callers cannot tell them
            // apart.
            if (fValue == 0xffff || fValue == 0)
                fValue = 0;
            return fValue;
        }
    }
}
