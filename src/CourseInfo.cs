/*
 * One course record as kept in the "courseList" collection in isolated storage: name, teacher,
 * start and end week, frequency and up to three meeting details. MainPage reads detailInfo2 only
 * for frequency codes 1 and 2, and detailInfo3 only for code 2.
 */
using System;

namespace Curriculum_schedule
{
    public class CourseInfo
    {
        private String _courseName;     // 课程名称
        private String _teacherName;    // 教师姓名
        /// <summary>
        /// startTime.code and endTime.code are parsed as numbers and bound the current week
        /// inclusively.
        /// </summary>
        private StartTime _startTime;       // 开始周请数
        private EndTime _endTime;           // 结束周数
        private ClassFrequency _classFrequency;     // 上课频率
        private DetailInfo _detailInfo1;        // 第一次上课的详细信息
        private DetailInfo _detailInfo2;        // 第二次上课的详细信息
        private DetailInfo _detailInfo3;        // 第三次上课的详细信息
        public String courseName { get { return _courseName; } set { _courseName = value; } }
        public String teacherName { get { return _teacherName; } set { _teacherName = value; } }
        public StartTime startTime { get { return _startTime; } set { _startTime = value; } }
        public EndTime endTime { get { return _endTime; } set { _endTime = value; } }
        public ClassFrequency classFrequency { get { return _classFrequency; } set { _classFrequency = value; } }
        public DetailInfo detailInfo1 { get { return _detailInfo1; } set { _detailInfo1 = value; } }
        public DetailInfo detailInfo2 { get { return _detailInfo2; } set { _detailInfo2 = value; } }
        public DetailInfo detailInfo3 { get { return _detailInfo3; } set { _detailInfo3 = value; } }
    }
}
