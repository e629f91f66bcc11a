/*
 * Holds one course frequency as a label, a code and a color; MainPage compares the code with "0"
 * to "5" to choose the repeat rule.
 */
using System;

namespace Curriculum_schedule
{
    public class ClassFrequency
    {
        private String _classF;         // 课程开设频率
        private String _code;           // 课程开设频率代码
        private String _color;          // 课程开设频率框颜色
        public String classF { get { return _classF; } set { _classF = value; } }
        public String code { get { return _code; } set { _code = value; } }
        public String color { get { return _color; } set { _color = value; } }
    }
}
