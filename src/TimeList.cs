/*
 * Plain holder of three string properties, with no validation, so any of them may be null.
 */
namespace Curriculum_schedule
{
    public class TimeList
    {
        public string timeW
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        public string color
        {
            get;
            set;
        }
    }
}
