/*
 * Builds the start page of a course timetable: it loads saved courses and time settings from
 * isolated storage, binds the courses to the list, and fills the primary Live Tile and the page's
 * text blocks with today's current and next class. The constructor does all of this once.
 * getNowWeekCode turns the saved term start into a 1-based week number and getNowTimeCode maps the
 * clock onto six saved periods, so courses are filtered first by week and weekday, then by slot.
 * Button and menu handlers open other pages or remove the selected course from the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;

namespace Curriculum_schedule
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region 初始化函数
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
            IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
            ObservableCollection<CourseInfo> cInfoList = new ObservableCollection<CourseInfo>();
            // TryGetValue overwrites the out variable and leaves null when "courseList" was never
            // saved, so the list may be bound to null and the code below guards with a null check.
            isoSettings.TryGetValue<ObservableCollection<CourseInfo>>("courseList", out cInfoList);
            courseList.ItemsSource = cInfoList;

            // The first active tile is the application's primary tile; its front and back are
            // rebuilt below and pushed in a single Update call at the end.
            ShellTile tileToFind = ShellTile.ActiveTiles.First();
            StandardTileData NewTileData = new StandardTileData();
            if (tileToFind != null)
            {
                NewTileData.BackgroundImage = new Uri("Background.png", UriKind.Relative);
                NewTileData.Title = "我的课程表";
                NewTileData.BackTitle = "我的课程表";
                NewTileData.BackBackgroundImage = new Uri("blueBackground.png", UriKind.Relative);
                // Each assignment to BackContent replaces the one before, so only the last
                // survives: today's weekday as a number, 0 for Sunday through 6 for Saturday,
                // unless a next class below overwrites it.
                NewTileData.BackContent = "当前系统时间为：" + DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分");
                NewTileData.BackContent = DateTime.Now.ToString("y") + "\n";
                NewTileData.BackContent = DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分ss秒") + "\n";
                NewTileData.BackContent = "运行程序以更新Tile内容";
                NewTileData.BackContent = ((int)DateTime.Today.DayOfWeek).ToString("d");
                // A missing course list counts as empty, so nothing is matched and the tile keeps
                // the defaults set above.
                int listCount = cInfoList != null ? cInfoList.Count : 0;
                List<CourseInfo> nowCourseList = new List<CourseInfo>();
                for (int i = 0; i < listCount; ++i)
                {
                    // A course qualifies only when the current week lies inclusively between its
                    // start and end week codes; for example start 3, end 16 and week 7 passes.
                    if (getNowWeekCode() >= Convert.ToDouble(cInfoList[i].startTime.code) && getNowWeekCode() <= Convert.ToDouble(cInfoList[i].endTime.code))
                    {
                        // A day code taken modulo 7 is compared with DayOfWeek, so a code of 7
                        // matches Sunday (0) and 1 to 6 match Monday to Saturday.
                        if (Convert.ToDouble(cInfoList[i].detailInfo1.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d")))
                        {
                            // Codes 3, 4 and 5 keep only weeks 2, 3 or 4 apart, counted from the
                            // start week: with start 3 and week 7, code 3 gives (7-3)%2 = 0 and is
                            // added, code 4 gives 4%3 = 1 and is not.
                            if (cInfoList[i].classFrequency.code == "3" && (getNowWeekCode() - Convert.ToDouble(cInfoList[i].startTime.code)) % 2 == 0)
                            {
                                nowCourseList.Add(cInfoList[i]);
                            }
                            if (cInfoList[i].classFrequency.code == "4" && (getNowWeekCode() - Convert.ToDouble(cInfoList[i].startTime.code)) % 3 == 0)
                            {
                                nowCourseList.Add(cInfoList[i]);
                            }
                            if (cInfoList[i].classFrequency.code == "5" && (getNowWeekCode() - Convert.ToDouble(cInfoList[i].startTime.code)) % 4 == 0)
                            {
                                nowCourseList.Add(cInfoList[i]);
                            }
                            // Code 0 adds the course every week on the day of its first meeting.
                            if (cInfoList[i].classFrequency.code == "0")
                            {
                                nowCourseList.Add(cInfoList[i]);
                            }
                        }
                        // Codes 1 and 2 check two or three meetings, adding the course if any of
                        // them falls today; && stops before detailInfo2 or detailInfo3 is read for
                        // other codes, and these codes never match the block above, so no course
                        // is added twice.
                        if (cInfoList[i].classFrequency.code == "1" && (Convert.ToDouble(cInfoList[i].detailInfo1.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d")) || Convert.ToDouble(cInfoList[i].detailInfo2.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d"))))
                        {
                            nowCourseList.Add(cInfoList[i]);
                        }
                        if (cInfoList[i].classFrequency.code == "2" && (Convert.ToDouble(cInfoList[i].detailInfo1.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d")) || Convert.ToDouble(cInfoList[i].detailInfo2.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d")) || Convert.ToDouble(cInfoList[i].detailInfo3.timeList.code) % 7 == Convert.ToDouble(((int)DateTime.Today.DayOfWeek).ToString("d"))))
                        {
                            nowCourseList.Add(cInfoList[i]);
                        }
                    }
                }
                // boundry keeps the smallest positive gap so far between a slot code and the
                // current time code. With current code 1.5 and courses in slots 4 and 2, slot 4
                // sets it to 2.5, then slot 2 lowers it to 0.5 and wins in either order; on equal
                // gaps the later course wins because the test is <=.
                double boundry = 10;
                for (int i = 0; i < nowCourseList.Count; ++i)
                {
                    // Each match overwrites the tile back and text blocks 6 to 8, so after the
                    // loop they hold the nearest coming meeting; a gap of 0 or less is skipped.
                    if (Convert.ToDouble(nowCourseList[i].detailInfo1.classTime.code) - getNowTimeCode() <= boundry && Convert.ToDouble(nowCourseList[i].detailInfo1.classTime.code) - getNowTimeCode() > 0)
                    {
                        boundry = Convert.ToDouble(nowCourseList[i].detailInfo1.classTime.code) - getNowTimeCode();
                        NewTileData.BackContent = nowCourseList[i].courseName + "\n" + nowCourseList[i].teacherName + "\n" + nowCourseList[i].detailInfo1.classLocation;
                        NewTileData.BackTitle = nowCourseList[i].detailInfo1.classTime.timeD;
                        textBlock6.Text = nowCourseList[i].courseName;
                        textBlock7.Text = nowCourseList[i].detailInfo1.classTime.timeD;
                        textBlock8.Text = nowCourseList[i].detailInfo1.classLocation;
                    }
                    // Second and third meetings are checked only for codes 1 and 2, and the third
                    // only for code 2, matching the day filter above.
                    if ((nowCourseList[i].classFrequency.code == "1" || nowCourseList[i].classFrequency.code == "2") && Convert.ToDouble(nowCourseList[i].detailInfo2.classTime.code) - getNowTimeCode() <= boundry && Convert.ToDouble(nowCourseList[i].detailInfo2.classTime.code) - getNowTimeCode() > 0)
                    {
                        boundry = Convert.ToDouble(nowCourseList[i].detailInfo2.classTime.code) - getNowTimeCode();
                        NewTileData.BackContent = nowCourseList[i].courseName + "\n" + nowCourseList[i].teacherName + "\n" + nowCourseList[i].detailInfo2.classLocation;
                        NewTileData.BackTitle = nowCourseList[i].detailInfo2.classTime.timeD;
                        textBlock6.Text = nowCourseList[i].courseName;
                        textBlock7.Text = nowCourseList[i].detailInfo2.classTime.timeD;
                        textBlock8.Text = nowCourseList[i].detailInfo2.classLocation;
                    }
                    if (nowCourseList[i].classFrequency.code == "2" && Convert.ToDouble(nowCourseList[i].detailInfo3.classTime.code) - getNowTimeCode() <= boundry && Convert.ToDouble(nowCourseList[i].detailInfo3.classTime.code) - getNowTimeCode() > 0)
                    {
                        boundry = Convert.ToDouble(nowCourseList[i].detailInfo3.classTime.code) - getNowTimeCode();
                        NewTileData.BackContent = nowCourseList[i].courseName + "\n" + nowCourseList[i].teacherName + "\n" + nowCourseList[i].detailInfo3.classLocation;
                        NewTileData.BackTitle = nowCourseList[i].detailInfo3.classTime.timeD;
                        textBlock6.Text = nowCourseList[i].courseName;
                        textBlock7.Text = nowCourseList[i].detailInfo3.classTime.timeD;
                        textBlock8.Text = nowCourseList[i].detailInfo3.classLocation;
                    }


                    // Equality with the current time code marks the class running now and fills
                    // text blocks 3 to 5; getNowTimeCode gives whole numbers inside a period and
                    // halves between periods.
                    if (Convert.ToDouble(nowCourseList[i].detailInfo1.classTime.code) == getNowTimeCode())
                    {
                        textBlock3.Text = nowCourseList[i].courseName;
                        textBlock4.Text = nowCourseList[i].detailInfo1.classTime.timeD;
                        textBlock5.Text = nowCourseList[i].detailInfo1.classLocation;
                    }
                    if ((nowCourseList[i].classFrequency.code == "1" || nowCourseList[i].classFrequency.code == "2") && Convert.ToDouble(nowCourseList[i].detailInfo2.classTime.code) == getNowTimeCode())
                    {
                        textBlock3.Text = nowCourseList[i].courseName;
                        textBlock4.Text = nowCourseList[i].detailInfo2.classTime.timeD;
                        textBlock5.Text = nowCourseList[i].detailInfo2.classLocation;
                    }
                    if (nowCourseList[i].classFrequency.code == "2" && Convert.ToDouble(nowCourseList[i].detailInfo3.classTime.code) == getNowTimeCode())
                    {
                        textBlock3.Text = nowCourseList[i].courseName;
                        textBlock4.Text = nowCourseList[i].detailInfo3.classTime.timeD;
                        textBlock5.Text = nowCourseList[i].detailInfo3.classLocation;
                    }
                }
                tileToFind.Update(NewTileData);
            }
        }
        #endregion

        #region 时间代码
        // 获得现在的时间段代码
        private double getNowTimeCode()
        {
            // 现实时间
            double nowCode = 0;
            IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
            TimeSettingList timeSettingList = new TimeSettingList();
            // A missing "timeSettings" entry leaves timeSettingList null, and the method then
            // returns 0.
            isoSettings.TryGetValue<TimeSettingList>("timeSettings", out timeSettingList);
            if (timeSettingList != null)
            {
                // Only TimeOfDay is compared, so stored dates are ignored. The code is n inside
                // period n and n + 0.5 in the gap after it: with period 2 ending 10:00 and period
                // 3 starting 10:20, 10:10 gives 2.5; before period 1 gives 0.5, after period 6
                // gives 6.5. Comparisons are strict, so a time exactly on a boundary matches no
                // branch and stays 0.
                if (System.DateTime.Now.TimeOfDay < timeSettingList.class1S.TimeOfDay)
                {
                    nowCode = 0.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class1S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class1E.TimeOfDay)
                {
                    nowCode = 1;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class1E.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class2S.TimeOfDay)
                {
                    nowCode = 1.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class2S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class2E.TimeOfDay)
                {
                    nowCode = 2;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class2E.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class3S.TimeOfDay)
                {
                    nowCode = 2.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class3S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class3E.TimeOfDay)
                {
                    nowCode = 3;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class3E.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class4S.TimeOfDay)
                {
                    nowCode = 3.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class4S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class4E.TimeOfDay)
                {
                    nowCode = 4;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class4E.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class5S.TimeOfDay)
                {
                    nowCode = 4.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class5S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class5E.TimeOfDay)
                {
                    nowCode = 5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class5E.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class6S.TimeOfDay)
                {
                    nowCode = 5.5;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class6S.TimeOfDay && System.DateTime.Now.TimeOfDay < timeSettingList.class6E.TimeOfDay)
                {
                    nowCode = 6;
                }
                else if (System.DateTime.Now.TimeOfDay > timeSettingList.class6E.TimeOfDay)
                {
                    nowCode = 6.5;
                }
            }
            return nowCode;
        }

        // 获得现在的周代码
        private int getNowWeekCode()
        {
            int nowCode = 0;
            IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
            TimeSettingList timeSettingList = new TimeSettingList();
            isoSettings.TryGetValue<TimeSettingList>("timeSettings", out timeSettingList);
            if (timeSettingList != null)
            {
                // Whole days since statTime are divided by 7 with integer division and made
                // 1-based: 9 days after the start gives 9/7 + 1 = 2. Division truncates toward
                // zero, so up to six days before the start also give week 1; with no saved
                // settings the result is 0.
                nowCode = (DateTime.Now - timeSettingList.statTime).Days / 7 + 1;
            }
            return nowCode;
        }
        #endregion

        #region 按钮事件和菜单
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
        }
        // “添加课程”按钮事件
        private void AddButton_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/AddCourse.xaml", UriKind.Relative));
        }

        // “删除课程”按钮事件
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("确认删除课程？", "删除课程", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)

            {
                IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
                ObservableCollection<CourseInfo> cInfoList = new ObservableCollection<CourseInfo>();
                isoSettings.TryGetValue<ObservableCollection<CourseInfo>>("courseList", out cInfoList);
                // SelectedIndex is -1 when nothing is selected; otherwise it is used directly as
                // the position in the collection read from settings, so that collection must keep
                // the order of the one bound in the constructor.
                if (courseList.SelectedIndex != -1)
                {
                    cInfoList.RemoveAt(courseList.SelectedIndex);
                }
            }
        }

        // ”设置时间“菜单事件
        private void arrangeMenuItem_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/TimeArrangement.xaml", UriKind.Relative));
        }

        // ”关于“菜单事件
        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/AboutPage.xaml", UriKind.Relative));
        }
        #endregion

    }
}
