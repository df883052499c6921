using LibreHardwareMonitor.Hardware;
using System;
using System.Windows.Forms;
using System.Linq;


namespace SoldeRo
{
    /// <summary>
    /// Same sequence as the NCT5532D helper. Here the fan registers are in bank 0, at 0x30/0x31 and
    /// 0x32/0x33.
    /// </summary>
    public class WinRingHelperNCT6102D
    {
        /// <summary>
        /// Reassigned by every InitializeOls call. DeinitializeOls closes whichever instance was
        /// created last.
        /// </summary>
        private static Ols MyOls;
        /// <summary>
        /// DataType 1 returns the CPU fan and 2 the system fan. Other values, or a driver that
        /// fails to start, give 0. The driver is opened and closed on each call.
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
            // 0x07 selects logical device 0x0b. 0x60 and 0x61 then hold the high and low bytes of
            // its base address.
            SIOWriteData(0x07, 0x0b);
            byte bBuf = SIOReadData(0x61);
            ushort fBankSel = SIOReadData(0x60);
            fBankSel <<= 8;
            // Example: 0x60 = 0x0a and 0x61 = 0x20 give base 0x0a20, with the index port at
            // 0x0a25.
            fBankSel |= bBuf;

            SIOCloseConfig();

            // Both fans are in bank 0. The high bytes are at 0x30 and 0x32, each followed by its
            // low byte.
            int CPUValue = GetAndUpdateFanSpeed((ushort)(fBankSel + 0x05), BankNo: 0, offset_HSB: 0x30, offset_LSB: 0x31);
            int SysValue = GetAndUpdateFanSpeed((ushort)(fBankSel + 0x05), BankNo: 0, offset_HSB: 0x32, offset_LSB: 0x33);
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
        /// The bank select must precede the offset writes. The offsets only address the right
        /// register once bank 0 is selected.
        /// </summary>
        public static int GetAndUpdateFanSpeed(ushort hwm_indexPort, byte BankNo, byte offset_HSB, byte offset_LSB)
        {
            //offset_HSB = 0x30, offset_LSB = 0x31
            //Step 2. Select bank
            MyOls.WriteIoPortByte(hwm_indexPort, 0x4e);  // Bank Select Register                                          
            MyOls.WriteIoPortByte((ushort)(hwm_indexPort + 1), BankNo);

            //Step 3. Specify the offset of register within bank & read
            MyOls.WriteIoPortByte(hwm_indexPort, offset_LSB);

            int fValue = MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1));

            //Read HSB of fan speed
            MyOls.WriteIoPortByte(hwm_indexPort, offset_HSB);
            // Example: high byte 0x03 and low byte 0x84 give 0x0384 = 900.
            fValue |= MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1)) << 8;

            // All-ones and zero are both reported as 0.
            if (fValue == 0xffff || fValue == 0)
                fValue = 0;

            return fValue;
        }
    }
}
