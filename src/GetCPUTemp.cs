/*
 * Reads hardware sensors through one shared LibreHardwareMonitor Computer and copies their
 * readings, as text, into a ShareData object. GetCpuOpen must run before GetShareData, and
 * GetCpuClose releases the computer. Each GetShareData pass walks the top-level hardware list: for
 * the CPU it fills temperatures, load, clock, power, voltage and fan speed, and for memory the
 * load figure. Temperatures are in Celsius only when App.Temperature holds one of the two Celsius
 * labels, otherwise in Fahrenheit. Only some fields raise property-changed notifications, and any
 * exception is logged and ends the pass.
 */
using System;
using SoldeRo.Model;
using LibreHardwareMonitor.Hardware;

namespace SoldeRo
{
  public class GetCPUTemp
  {
    public static Computer computer = new Computer();
    public static void GetCpuOpen()
    {
      computer.Open();
      // The flags are set after Open and enable six hardware groups, though GetShareData reads
      // only the CPU and memory entries.
      computer.IsCpuEnabled = true;
      computer.IsControllerEnabled = true;
      computer.IsGpuEnabled = true;
      computer.IsMemoryEnabled = true;
      computer.IsMotherboardEnabled = true;
      computer.IsPsuEnabled = true;
    }
    public static void GetCpuClose()
    {
      computer.Close();
    }
    public static void GetShareData(ShareData shareData)
    {
      try
      {
        // Only top-level entries are visited; sub-hardware lists are not walked.
        for (int i = 0; i < computer.Hardware.Count; i++)
        {
          if (computer.Hardware[i].HardwareType == HardwareType.Cpu)
          {
            shareData.CpuType.DataValue = computer.Hardware[i].Name;
            for (int j = 0; j < computer.Hardware[i].Sensors.Length; j++)
            {
              // The owning hardware is refreshed before each sensor is read, so a CPU with n
              // sensors is polled n times per pass.
              computer.Hardware[i].Sensors[j].Hardware.Update();
              //温度数据
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Temperature)
              {
                //cpu核心数据：包括取摄氏度，华氏度
                if (computer.Hardware[i].Sensors[j].Name == "CPU Core #1")
                {
                  // Any other App.Temperature value, including null, takes the Fahrenheit branch.
                  if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                  {
                    // Value is a nullable float, so a missing reading is written as an empty
                    // string.
                    shareData.CpuHxWenDu.DataValue = computer.Hardware[i].Sensors[j].Value.ToString();
                    shareData.CpuHxWenDu.DataUnit = "℃";
                  }
                  else
                  {
                    // Fahrenheit is 32 + C × 1.8, e.g. 50 °C gives 32 + 90 = 122.
                    shareData.CpuHxWenDu.DataValue = (32 + computer.Hardware[i].Sensors[j].Value * 1.8).ToString();
                    shareData.CpuHxWenDu.DataUnit = "°F";
                  }
                }
                //cpu包数据：包含取摄氏度，华氏度
                if (computer.Hardware[i].Sensors[j].Name == "CPU Package")
                {
                  if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                  {
                    shareData.CpuWenDu.DataValue = computer.Hardware[i].Sensors[j].Value.ToString();
                    shareData.CpuWenDu.DataUnit = "℃";
                  }
                  else
                  {
                    shareData.CpuWenDu.DataValue = (32 + computer.Hardware[i].Sensors[j].Value * 1.8).ToString();
                    shareData.CpuWenDu.DataUnit = "°F";
                  }
                  // Only the package temperature raises a notification; the core temperature above
                  // updates silently.
                  shareData.RaisePropertyChanged("CpuWenDu");
                }
              }
              //载荷数据
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Load)
              {
                //cpu载荷数据
                if (computer.Hardware[i].Sensors[j].Name == "CPU Total")
                {
                  if (Convert.ToDouble(computer.Hardware[i].Sensors[j].Value) != 0.0)
                  {
                    // "f0" rounds to a whole number, e.g. 37.6 becomes "38".
                    shareData.CpuFuZai.DataValue = Convert.ToDouble(computer.Hardware[i].Sensors[j].Value).ToString("f0");
                    shareData.RaisePropertyChanged("CpuFuZai");
                  }
                }
              }
              //处理器频率
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Clock)
              {
                if (computer.Hardware[i].Sensors[j].Name == "CPU Core #1")
                {
                  shareData.CpuSpeed.DataValue = Convert.ToDouble(computer.Hardware[i].Sensors[j].Value).ToString("f0");
                }
              }
              //处理器功率
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Power)
              {
                if (computer.Hardware[i].Sensors[j].Name == "CPU Package")
                {
                  // "f1" keeps one decimal, e.g. 15.27 becomes "15.3".
                  shareData.CpuPower.DataValue = Convert.ToDouble(computer.Hardware[i].Sensors[j].Value).ToString("f1");
                }
              }
              //电压数据
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Voltage)
              {
                if (computer.Hardware[i].Sensors[j].Name == "CPU Core")
                {
                  // "f3" keeps three decimals, e.g. 1.2 becomes "1.200".
                  shareData.Voltage.DataValue = Convert.ToDouble(computer.Hardware[i].Sensors[j].Value).ToString("f3");
                  shareData.RaisePropertyChanged("Voltage");
                }
              }
              //风扇数据转速
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Fan)
              {
                // Every fan sensor on the CPU writes this one field, so the last in sensor order
                // wins.
                shareData.CpuFszs.DataValue = computer.Hardware[i].Sensors[j].Value.ToString();
              }
            }
          }
          else if (computer.Hardware[i].HardwareType == HardwareType.Memory)
          {
            for (int j = 0; j < computer.Hardware[i].Sensors.Length; j++)
            {
              computer.Hardware[i].Sensors[j].Hardware.Update();
              //载荷数据
              if (computer.Hardware[i].Sensors[j].SensorType == SensorType.Load)
              {
                //内存使用率
                if (computer.Hardware[i].Sensors[j].Name == "Memory")
                {
                  var m = Convert.ToDouble(computer.Hardware[i].Sensors[j].Value.ToString());
                  shareData.Memory.DataValue = m.ToString("f0");
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Nothing is rethrown: fields written earlier in the pass keep their new values, and later
        // ones keep their old values.
        LogHelper.Error("获取硬件数据发生错误GetCPUTemp.cs157:" + ex.Message);
      }
    }
  }
}
