/*
 * A ring buffer of TemperaturePoint values. Its size comes from XmlHelper.GetCurveTime(), read
 * once per process.
 */
using Microsoft.Research.DynamicDataDisplay.Common;
using System;

namespace SoldeRo.Model
{
    public class CpuTemperature : RingArray<TemperaturePoint>
    {
        private static int TOTAL_POINTS = Convert.ToInt32(XmlHelper.GetCurveTime());
        public CpuTemperature()
            : base(TOTAL_POINTS)
        { }
    }
}
