using Xunit;
using static Curriculum_schedule.Tests.Phones;

namespace Curriculum_schedule.Tests
{
    // The rules by which the main page finds the class under way and the next one (now: period 3).
    public class NextClassTests
    {
        [Theory]
        [InlineData("0", 3, 3, 3, true)]    // the week range includes both of its ends
        [InlineData("0", 4, 16, 3, false)]
        [InlineData("0", 1, 2, 3, false)]
        [InlineData("3", 2, 16, 4, true)]   // every 2nd, 3rd or 4th week, counted from the start week
        [InlineData("3", 2, 16, 5, false)]
        [InlineData("4", 2, 16, 5, true)]
        [InlineData("4", 2, 16, 6, false)]
        [InlineData("5", 1, 16, 9, true)]
        [InlineData("5", 1, 16, 7, false)]
        public void aCourseOnceAWeekIsNextOnlyInItsWeeks(string frequency, int startWeek, int endWeek, int week, bool shown)
        {
            var phone = start(null, times(week, period: 3), courses(course("高等数学", frequency, startWeek, endWeek, (today, "5", "教一101"))));

            Assert.Equal(shown ? "高等数学" : "", phone.text("textBlock6"));
            // Without a later class the tile's back shows the weekday number.
            Assert.Equal(shown ? "高等数学\n高等数学老师\n教一101" : ((int)DateTime.Today.DayOfWeek).ToString(), phone.Tile.BackContent);
        }

        [Theory]
        [InlineData("1", 2, true)]      // twice a week, the second meeting today
        [InlineData("2", 3, true)]      // three times a week, the third meeting today
        [InlineData("2", 0, false)]     // no meeting today
        public void aCourseSeveralTimesAWeekIsFoundOnAnyOfItsDays(string frequency, int meetingToday, bool shown)
        {
            int meetings = frequency == "1" ? 2 : 3;
            var course = Phones.course("高等数学", frequency, 1, 16, Enumerable.Range(1, meetings)
                .Select(n => (n == meetingToday ? today : tomorrow, n == meetingToday ? "5" : "1", "教" + n)).ToArray());
            var phone = start(null, times(week: 1, period: 3), courses(course));

            Assert.Equal(shown ? "高等数学 第5节 教" + meetingToday : "  ", phone.text("textBlock6") + " " + phone.text("textBlock7") + " " + phone.text("textBlock8"));
        }

        [Fact]
        public void theClassUnderWayIsApartFromTheNearestLaterOne()
        {
            var phone = start(null, times(week: 1, period: 3), courses(
                course("线性代数", "0", 1, 16, (today, "5", "教五")),
                course("高等数学", "0", 1, 16, (today, "3", "教三")),
                course("大学英语", "0", 1, 16, (today, "4", "教四")),
                course("体育", "0", 1, 16, (today, "1", "操场"))));

            Assert.Equal("高等数学 第3节 教三", phone.text("textBlock3") + " " + phone.text("textBlock4") + " " + phone.text("textBlock5"));
            Assert.Equal("大学英语 第4节 教四", phone.text("textBlock6") + " " + phone.text("textBlock7") + " " + phone.text("textBlock8"));
            Assert.Equal("第4节", phone.Tile.BackTitle);
        }
    }
}
