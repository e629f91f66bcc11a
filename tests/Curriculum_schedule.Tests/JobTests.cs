/*
 * Drives the app through a Phone by typing lines as a user would, then checks the page on show,
 * its named controls, the tile and what the app keeps in IsolatedStorageSettings. Each test starts
 * a phone with the Phones helpers, some with courses and class times set up in advance. The typed
 * lines are app bar texts, "back", or a control's name followed by a value. Stored data is read
 * back through storedCourses and the "timeSettings" key, and the last test starts a second phone
 * on the same folder.
 */
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Xunit;
using static Curriculum_schedule.Tests.Phones;

namespace Curriculum_schedule.Tests
{
    // One test for each job of the app, driven through the phone as a user would.
    public class JobTests
    {
        [Fact]
        public void theMainPageListsTheCoursesAndShowsTheNextClassOnTheTile()
        {
            // The only course meets today in period "5", so the test expects it in the three text
            // blocks and on the back of the tile as the next class.
            var phone = start(null, times(week: 2, period: 3), courses(course("高等数学", "0", 1, 16, (today, "5", "教一101"))));

            Assert.IsType<MainPage>(phone.Page);
            // ItemsSource gives the page's list whether the page set it directly or the XAML bound
            // it to DataContext.
            var listed = ((ListBox)phone.Page.FindName("courseList")).ItemsSource.Cast<CourseInfo>();
            Assert.Equal("高等数学", Assert.Single(listed).courseName);
            Assert.Equal(new[] { "高等数学", "第5节", "教一101" }, new[] { phone.text("textBlock6"), phone.text("textBlock7"), phone.text("textBlock8") });
            Assert.Equal("第5节", phone.Tile.BackTitle);
            Assert.Equal("高等数学\n高等数学老师\n教一101", phone.Tile.BackContent);
        }

        [Fact]
        public void aCourseAddedTwiceAWeekIsStoredWithBothMeetingsAndListed()
        {
            var phone = start();
            // The first line presses the app bar item that opens the form. Each later line names a
            // control and its text, and each picker gets the entry whose shown text matches.
            foreach (string line in new[] { "添加课程", "courseNameBox 高等数学", "teacherNameBox 张老师", "startPicker 二周", "endPicker 十六周",
                "frequencyPicker 一周两节", "listPicker1 星期一", "listPicker2 上午第一节", "textBox3 教一101",
                "listPicker3 星期三", "listPicker4 下午第一节", "textBox4 教二202" })
                phone.Type(line);
            // The test expects back, answered with cancel, to leave the filled form open rather
            // than drop it.
            phone.type("back", "cancel");
            Assert.IsType<AddCourse>(phone.Page);
            phone.Type("保存");

            CourseInfo stored = Assert.Single(storedCourses());
            // Pickers are stored as codes, not texts: 二周 becomes "2", 十六周 "16" and 一周两节 "1".
            // Below, 星期一 and 上午第一节 each become "1", and 星期三 and 下午第一节 each become "3".
            Assert.Equal(("高等数学", "张老师", "2", "16", "1"), (stored.courseName, stored.teacherName, stored.startTime.code, stored.endTime.code, stored.classFrequency.code));
            Assert.Equal(("1", "1", "教一101"), (stored.detailInfo1.timeList.code, stored.detailInfo1.classTime.code, stored.detailInfo1.classLocation));
            Assert.Equal(("3", "3", "教二202"), (stored.detailInfo2.timeList.code, stored.detailInfo2.classTime.code, stored.detailInfo2.classLocation));
            // With 一周两节 only two meetings are filled, so there is no third.
            Assert.Null(stored.detailInfo3);
            Assert.IsType<MainPage>(phone.Page);
            Assert.Contains(stored, ((ListBox)phone.Page.FindName("courseList")).ItemsSource.Cast<CourseInfo>());

            // Back to the same form: a second save adds a new course and leaves the first as it was.
            foreach (string line in new[] { "back", "courseNameBox 大学英语", "frequencyPicker 一周一节", "保存" })
                phone.Type(line);
            Assert.Equal(new[] { "高等数学", "大学英语" }, storedCourses().Select(c => c.courseName));
            // stored is the object read after the first save, so its values must survive the
            // second save unchanged.
            Assert.Equal("3", stored.detailInfo2.timeList.code);
            // The second course was saved with 一周一节, so it has no second meeting.
            Assert.Null(storedCourses()[1].detailInfo2);
        }

        [Fact]
        public void cancellingTheNewCourseAsksFirst()
        {
            var phone = start();
            phone.Type("添加课程");
            // The answer to the confirmation decides the outcome: cancel keeps the form, and ok at
            // 873 returns to MainPage.
            phone.type("取消", "cancel");
            Assert.IsType<AddCourse>(phone.Page);
            phone.type("取消", "ok");
            Assert.IsType<MainPage>(phone.Page);
            // The test expects no stored courses at all, not an empty list.
            Assert.Null(storedCourses());
        }

        [Fact]
        public void theSelectedCourseIsDeletedOnlyWhenConfirmed()
        {
            var phone = start(null, courses(course("高等数学", "0", 1, 16, ("1", "1", "")), course("大学英语", "0", 1, 16, ("2", "2", ""))));
            // No course is selected yet, so even a confirmed delete removes nothing.
            phone.type("删除课程", "ok");
            Assert.Equal(2, storedCourses().Count);
            // The list entry is matched by its shown text, which is the template's bound values
            // joined by two spaces, here the course name and its teacher.
            phone.Type("courseList 大学英语  大学英语老师");
            phone.type("删除课程", "cancel");
            Assert.Equal(2, storedCourses().Count);
            phone.type("删除课程", "ok");

            Assert.Equal("高等数学", Assert.Single(storedCourses()).courseName);
            Assert.Equal("高等数学", Assert.Single(((ListBox)phone.Page.FindName("courseList")).ItemsSource.Cast<CourseInfo>()).courseName);
        }

        [Fact]
        public void theClassTimesAreStoredAndShownAgain()
        {
            var phone = start();
            phone.Type("设置时间");
            phone.Type("datePicker1 2026-09-01");
            // Picker n gets (7+n):(4n). Picker 1 gets 08:04, picker 6 gets 13:24 and picker 12
            // gets 19:48, which the test expects as the start of class 1 and the end of class 6.
            for (int n = 1; n <= 12; n++)
                phone.Type($"timePicker{n} {7 + n}:{n * 4}");
            phone.Type("保存");
            Assert.IsType<MainPage>(phone.Page);
            Assert.True(IsolatedStorageSettings.ApplicationSettings.TryGetValue("timeSettings", out TimeSettingList stored));
            Assert.Equal(new DateTime(2026, 9, 1), stored.statTime.Date);
            Assert.Equal(new TimeSpan(8, 4, 0), stored.class1S.TimeOfDay);
            Assert.Equal(new TimeSpan(19, 48, 0), stored.class6E.TimeOfDay);

            phone.Type("设置时间");
            Assert.Equal(new DateTime(2026, 9, 1), ((DatePicker)phone.Page.FindName("datePicker1")).Value.Value.Date);
            Assert.Equal(new TimeSpan(13, 24, 0), ((TimePicker)phone.Page.FindName("timePicker6")).Value.Value.TimeOfDay);
            // As on the course form, back answered with cancel keeps the page.
            phone.type("back", "cancel");
            Assert.IsType<TimeArrangement>(phone.Page);
        }

        [Fact]
        public void aboutOpensItsPageAndBackReturns()
        {
            var phone = start();
            phone.Type("关于");
            Assert.IsType<AboutPage>(phone.Page);
            // Back from the about page needs no answer and returns straight to MainPage.
            phone.Type("back");
            Assert.IsType<MainPage>(phone.Page);
        }

        [Fact]
        public void coursesAndClassTimesAreThereAtTheNextStart()
        {
            // Both phones share this folder, so the second one reads what the first one saved.
            string storage = Directory.CreateTempSubdirectory("curriculum").FullName;
            var first = start(storage, times(week: 1, period: 1), courses(course("高等数学", "0", 1, 16, (tomorrow, "2", "教一101"))));
            // Close saves the settings, which the next start reads.
            first.Close();

            var next = start(storage);
            Assert.Equal("高等数学", Assert.Single(storedCourses()).courseName);
            next.Type("设置时间");
            // The test expects the start date stored at the first start to be today.
            Assert.Equal(DateTime.Today, ((DatePicker)next.Page.FindName("datePicker1")).Value.Value.Date);
        }
    }
}
