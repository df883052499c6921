// Stand-in for LibreHardwareMonitorLib (not served by any registry here). The real library reads
// the machine's sensors through a kernel driver; here Computer opens and closes and its Hardware
// list stays empty, so the program runs with no readings.
using System.Collections.Generic;

namespace LibreHardwareMonitor.Hardware
{
    public enum HardwareType
    {
        Motherboard,
        Cpu,
        Memory,
        Gpu,
        Storage,
        Network,
        Cooler,
        Psu
    }

    public enum SensorType
    {
        Voltage,
        Clock,
        Temperature,
        Load,
        Fan,
        Power
    }

    public interface IHardware
    {
        HardwareType HardwareType { get; }
        string Name { get; }
        ISensor[] Sensors { get; }
        void Update();
    }

    public interface ISensor
    {
        IHardware Hardware { get; }
        SensorType SensorType { get; }
        string Name { get; }
        float? Value { get; }
    }

    public class Computer
    {
        public bool IsCpuEnabled { get; set; }
        public bool IsControllerEnabled { get; set; }
        public bool IsGpuEnabled { get; set; }
        public bool IsMemoryEnabled { get; set; }
        public bool IsMotherboardEnabled { get; set; }
        public bool IsPsuEnabled { get; set; }

        public IList<IHardware> Hardware { get; } = new List<IHardware>();

        public void Open()
        {
        }

        public void Close()
        {
        }
    }
}
