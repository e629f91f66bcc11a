/*
 * The last week of a course: display text plus a code that MainPage parses as a number and
 * compares inclusively with the current week.
 */
using System;
namespace Curriculum_schedule
{
    public class EndTime
    {
        private String _endTime;       // 结束时间
        private String _code;           // 时间段代码
        public String endTime { get { return _endTime; } set { _endTime = value; } }
        public String code { get { return _code; } set { _code = value; } }
    }
}
