/*
 * Holds three settable properties that tie a TimeList entry, a ClassTime value and a location
 * string together.
 */
namespace Curriculum_schedule
{
    public class DetailInfo
    {
        public TimeList timeList
        {
            get;
            set;
        }

        public ClassTime classTime
        {
            get;
            set;
        }

        public string classLocation
        {
            get;
            set;
        }
    }
}
