/*
 * The first week of a course: display text plus a code parsed as a number, from which MainPage
 * counts repeat intervals.
 */
using System;

namespace Curriculum_schedule
{
    public class StartTime
    {
        private String _startTime;      // 开始时间
        private String _code;           // 周代码
        public String startTime { get { return _startTime; } set { _startTime = value; } }
        public String code { get { return _code; } set { _code = value; } }
    }
}
