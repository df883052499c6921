/*
 * A fixed-size ring buffer of TemperaturePoint values. Its capacity is read from
 * XmlHelper.GetCurveTime() once, when the type is first used.
 */
namespace SoldeRo.Model
{
    using Microsoft.Research.DynamicDataDisplay.Common;
    using System;


    public class CpuHXTemperature : RingArray<TemperaturePoint>
    {
        private static int TOTAL_POINTS = Convert.ToInt32(XmlHelper.GetCurveTime());
        public CpuHXTemperature()
            : base(TOTAL_POINTS)
        { }
    }
}
