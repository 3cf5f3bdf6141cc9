/*
 * Models a week-long schedule: each PSADScheduleDay holds a weekday name and 24 hourly
 * PSADSchedule entries. GetPSADScheduleDayList reads a three-dimensional bool array indexed by
 * day, hour and interval. Without that array it uses the given default for each of the four
 * intervals. It returns one day object per DayOfWeek value, stored at that enum's integer index.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "ScheduleDay")]
    public class PSADScheduleDay : ADDirectXml
    {
        [DirectXmlProperty(1)]
        public string DayOfTheWeek { get; set; }

        /// <summary>
        /// 24 slots, one per hour. They stay null unless the constructor receives a non-null array.
        /// </summary>
        private PSADSchedule[] _schedules = new PSADSchedule[24];
        [DirectXmlProperty(2, WithParentElementName = true)]
        public IReadOnlyList<PSADSchedule> Hours { get { return _schedules; } }


        /// <summary>
        /// The hour array is also passed to the base constructor as the property source.
        /// </summary>
        public PSADScheduleDay(DayOfWeek dayOfWeek, PSADSchedule[] source) : base(source) {

            DayOfTheWeek = dayOfWeek.ToString();
            // A null source keeps the empty 24-slot array.
            if (source != null)
            {
                _schedules = source;
            }
        }

        public static PSADScheduleDay[] GetPSADScheduleDayList(object source, bool? defaultFirstInterval = null, bool? defaultSecondInterval = null, bool? defaultThirdInterval = null, bool? defaultForthInterval = null)
        {

            bool[,,] rawSchedule = null;
            // The type check is exact, so only a bool[,,] is used as the raw schedule. Any other
            // value leaves it null.
            if (source != null && source.GetType() == typeof(bool[,,]))
            {
                rawSchedule = source as bool[,,];
            }

            // One slot for each DayOfWeek value: seven, Sunday first at index 0.
            var days = Enum.GetValues(typeof(DayOfWeek));
            PSADScheduleDay[] result = new PSADScheduleDay[days.Length];

            PSADSchedule GetIntervalData(DayOfWeek day, int hour)
            {
                // The defaults are used only when there is no raw schedule. Otherwise all four are
                // overwritten.
                bool?[] intervalData = new bool?[] { defaultFirstInterval, defaultSecondInterval, defaultThirdInterval, defaultForthInterval };
                if (rawSchedule != null)
                {
                    // For example, rawSchedule[1, 9, 2] gives Monday, hour 9, third interval. The
                    // raw array must therefore be at least 7 by 24 by 4.
                    for (int i = 0; i < 4; i++)
                    {
                        intervalData[i] = rawSchedule[(int)day, hour, i];
                    }
                }

                return new PSADSchedule(hour, intervalData);
            }

            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                PSADSchedule[] psSchedule = new PSADSchedule[24];
                for (var h = 0; h < 24; h++)
                {
                    psSchedule[h] = GetIntervalData(day, h);
                }

                // Each day object is stored at its enum's integer value, so the result index
                // matches the day.
                result[(int)day] = new PSADScheduleDay(day, psSchedule);
            }

            return result;
        }
        
    }
}
