using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Curriculum_schedule;

// The app keeps static state (Application.Current, its settings), so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Curriculum_schedule.Tests
{
    // Starts the app on the stand-in phone, as the phone does, with settings that a test may store first.
    static class Phones
    {
        internal static Phone start(string storage = null, params (string key, object value)[] stored)
        {
            var phone = new Phone(typeof(App).Assembly, storage ?? Directory.CreateTempSubdirectory("curriculum").FullName);
            foreach (var (key, value) in stored)
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            phone.Start();
            return phone;
        }

        // Types a line whose message box gets the given answer.
        internal static void type(this Phone phone, string line, string answer)
        {
            Console.SetIn(new StringReader(answer + "\n"));
            phone.Type(line);
        }

        internal static string text(this Phone phone, string name)
        {
            return ((TextBlock)phone.Page.FindName(name)).Text;
        }

        internal static ObservableCollection<CourseInfo> storedCourses()
        {
            IsolatedStorageSettings.ApplicationSettings.TryGetValue("courseList", out ObservableCollection<CourseInfo> courses);
            return courses;
        }

        // Today's and tomorrow's weekday codes, 1 for Monday to 7 for Sunday.
        internal static string today => dayCode(0);
        internal static string tomorrow => dayCode(1);

        static string dayCode(int days)
        {
            int day = (int)DateTime.Today.AddDays(days).DayOfWeek;
            return (day == 0 ? 7 : day).ToString();
        }

        // Class times that put now in week `week` of term and inside period `period`: the periods up to it
        // start at midnight, and the rest end at the last moment of the day, so any time of day will do.
        internal static (string, object) times(int week, int period)
        {
            DateTime midnight = DateTime.Today, last = DateTime.Today.AddDays(1).AddTicks(-1);
            DateTime bound(int n) => n < 2 * period ? midnight : last;
            return ("timeSettings", new TimeSettingList
            {
                statTime = DateTime.Today.AddDays(-7 * (week - 1)),
                class1S = bound(1), class1E = bound(2), class2S = bound(3), class2E = bound(4),
                class3S = bound(5), class3E = bound(6), class4S = bound(7), class4E = bound(8),
                class5S = bound(9), class5E = bound(10), class6S = bound(11), class6E = bound(12)
            });
        }

        internal static (string, object) courses(params CourseInfo[] list)
        {
            return ("courseList", new ObservableCollection<CourseInfo>(list));
        }

        // A course of weeks start to end; each meeting is (weekday code, period code, place).
        internal static CourseInfo course(string name, string frequency, int start, int end, params (string day, string period, string place)[] meetings)
        {
            var details = meetings.Select(m => new DetailInfo
            {
                timeList = new TimeList { code = m.day },
                classTime = new ClassTime { code = m.period, timeD = "第" + m.period + "节" },
                classLocation = m.place
            }).ToList();
            return new CourseInfo
            {
                courseName = name,
                teacherName = name + "老师",
                startTime = new StartTime { code = start.ToString() },
                endTime = new EndTime { code = end.ToString() },
                classFrequency = new ClassFrequency { code = frequency },
                detailInfo1 = details[0],
                detailInfo2 = details.ElementAtOrDefault(1),
                detailInfo3 = details.ElementAtOrDefault(2)
            };
        }
    }
}
