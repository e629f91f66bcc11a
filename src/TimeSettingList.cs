/*
 * Term start date plus start and end times of six class periods, saved under "timeSettings" in
 * isolated storage and read by MainPage.
 */
using System;

namespace Curriculum_schedule
{
    public class TimeSettingList
    {
        public DateTime statTime;
        /// <summary>
        /// Only the TimeOfDay of these period times is compared.
        /// </summary>
        public DateTime class1S;
        public DateTime class1E;
        public DateTime class2S;
        public DateTime class2E;
        public DateTime class3S;
        public DateTime class3E;
        public DateTime class4S;
        public DateTime class4E;
        public DateTime class5S;
        public DateTime class5E;
        public DateTime class6S;
        public DateTime class6E;
    }
}
