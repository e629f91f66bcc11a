using System;
namespace Curriculum_schedule
{
    /// <summary>
    /// MainPage parses code as a period number and compares it with getNowTimeCode.
    /// </summary>
    public class ClassTime
    {
        private String _timeD;          // 上课时间（日）
        private String _code;           // 上课时间代码（时间段 / 熟悉日 或 周 / 时间段 / 熟悉日）
        private String _color;          // 上课时间框颜色
        public String timeD { get { return _timeD; } set { _timeD = value; } }
        public String code { get { return _code; } set { _code = value; } }
        public String color { get { return _color; } set { _color = value; } }
    }
}
