/*
 * Builds a course record from the user's picker and text-box choices and appends it to a list kept
 * in isolated storage. The constructor fills option lists for weekday, class period, frequency,
 * start week and end week, and binds them to the pickers. Saving reads the controls into a new
 * CourseInfo and adds one, two or three day-and-period slots depending on the chosen frequency. It
 * then stores the updated list under the "courseList" key and opens the main page. Leaving by the
 * back key or the cancel button asks for confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;
namespace Curriculum_schedule
{
    public partial class AddCourse : PhoneApplicationPage
    {
        /// <summary>
        /// The record being filled; each save starts a new one, so a course already saved is
        /// never changed or appended again.
        /// </summary>
        CourseInfo courseInfoTemp;
        // 构造函数
        public AddCourse()
        {
            // InitializeComponent creates the named pickers and text boxes, so it must run before
            // any DataContext below is set.
            InitializeComponent();

            // Colours are given out by position: each coloured option list gives its item at index
            // i the colour color[i], so ten names cover the longest such list, the eight weekday
            // entries.
            string[] color=new string[]{"magenta","lime","pink","orange","blue","red","green","brown","purple","teal"};
            listPicker1.DataContext = color;

            ObservableCollection<TimeList> timeListTemp = new ObservableCollection<TimeList>();

            // Code "0", labelled 无, is the "none" entry, so a slot can be left without a weekday;
            // codes 1 to 7 run Monday to Sunday.
            timeListTemp.Add(new TimeList { timeW = "无", code = "0", color = color[0] });
            timeListTemp.Add(new TimeList { timeW = "星期一", code = "1", color = color[1] });
            timeListTemp.Add(new TimeList { timeW = "星期二", code = "2", color = color[2] });
            timeListTemp.Add(new TimeList { timeW = "星期三", code = "3", color = color[3] });
            timeListTemp.Add(new TimeList { timeW = "星期四", code = "4", color = color[4] });
            timeListTemp.Add(new TimeList { timeW = "星期五", code = "5", color = color[5] });
            timeListTemp.Add(new TimeList { timeW = "星期六", code = "6", color = color[6] });
            timeListTemp.Add(new TimeList { timeW = "星期日", code = "7", color = color[7] });

            ObservableCollection<ClassTime> classTimeTemp = new ObservableCollection<ClassTime>();

            // Periods are coded 1 to 6 in day order, two each for morning, afternoon and evening,
            // with 0 again meaning none.
            classTimeTemp.Add(new ClassTime { timeD = "无", code = "0", color = color[0] });
            classTimeTemp.Add(new ClassTime { timeD = "上午第一节", code = "1", color = color[1] });
            classTimeTemp.Add(new ClassTime { timeD = "上午第二节", code = "2", color = color[2] });
            classTimeTemp.Add(new ClassTime { timeD = "下午第一节", code = "3", color = color[3] });
            classTimeTemp.Add(new ClassTime { timeD = "下午第二节", code = "4", color = color[4] });
            classTimeTemp.Add(new ClassTime { timeD = "晚上第一节", code = "5", color = color[5] });
            classTimeTemp.Add(new ClassTime { timeD = "晚上第二节", code = "6", color = color[6] });

            ObservableCollection<ClassFrequency> classFrequencyTemp = new ObservableCollection<ClassFrequency>();

            // Frequency codes decide how many slots SaveButton_Click stores: "0" keeps one slot,
            // "1" two and "2" three. Codes "3" to "5" are the once every two, three or four weeks
            // options and keep only the first slot.
            classFrequencyTemp.Add(new ClassFrequency { classF = "一周一节", code = "0", color = color[0] });
            classFrequencyTemp.Add(new ClassFrequency { classF = "一周两节", code = "1", color = color[1] });
            classFrequencyTemp.Add(new ClassFrequency { classF = "一周三节", code = "2", color = color[2] });
            classFrequencyTemp.Add(new ClassFrequency { classF = "两周一节", code = "3", color = color[3] });
            classFrequencyTemp.Add(new ClassFrequency { classF = "三周一节", code = "4", color = color[4] });
            classFrequencyTemp.Add(new ClassFrequency { classF = "四周一节", code = "5", color = color[5] });

            ObservableCollection<StartTime> startTimeTemp = new ObservableCollection<StartTime>();

            // Weeks 1 to 16 use a code equal to the week number; the start and end lists are built
            // separately, so each picker gets its own items even though their contents match.
            startTimeTemp.Add(new StartTime { startTime = "一周", code="1" });
            startTimeTemp.Add(new StartTime { startTime = "二周", code = "2" });
            startTimeTemp.Add(new StartTime { startTime = "三周", code = "3" });
            startTimeTemp.Add(new StartTime { startTime = "四周", code = "4" });
            startTimeTemp.Add(new StartTime { startTime = "五周", code = "5" });
            startTimeTemp.Add(new StartTime { startTime = "六周", code = "6" });
            startTimeTemp.Add(new StartTime { startTime = "七周", code = "7" });
            startTimeTemp.Add(new StartTime { startTime = "八周", code = "8" });
            startTimeTemp.Add(new StartTime { startTime = "九周", code = "9" });
            startTimeTemp.Add(new StartTime { startTime = "十周", code = "10" });
            startTimeTemp.Add(new StartTime { startTime = "十一周", code = "11" });
            startTimeTemp.Add(new StartTime { startTime = "十二周", code = "12" });
            startTimeTemp.Add(new StartTime { startTime = "十三周", code = "13" });
            startTimeTemp.Add(new StartTime { startTime = "十四周", code = "14" });
            startTimeTemp.Add(new StartTime { startTime = "十五周", code = "15" });
            startTimeTemp.Add(new StartTime { startTime = "十六周", code = "16" });


            ObservableCollection<EndTime> endTimeTemp = new ObservableCollection<EndTime>();

            endTimeTemp.Add(new EndTime { endTime = "一周", code = "1" });
            endTimeTemp.Add(new EndTime { endTime = "二周", code = "2" });
            endTimeTemp.Add(new EndTime { endTime = "三周", code = "3" });
            endTimeTemp.Add(new EndTime { endTime = "四周", code = "4" });
            endTimeTemp.Add(new EndTime { endTime = "五周", code = "5" });
            endTimeTemp.Add(new EndTime { endTime = "六周", code = "6" });
            endTimeTemp.Add(new EndTime { endTime = "七周", code = "7" });
            endTimeTemp.Add(new EndTime { endTime = "八周", code = "8" });
            endTimeTemp.Add(new EndTime { endTime = "九周", code = "9" });
            endTimeTemp.Add(new EndTime { endTime = "十周", code = "10" });
            endTimeTemp.Add(new EndTime { endTime = "十一周", code = "11" });
            endTimeTemp.Add(new EndTime { endTime = "十二周", code = "12" });
            endTimeTemp.Add(new EndTime { endTime = "十三周", code = "13" });
            endTimeTemp.Add(new EndTime { endTime = "十四周", code = "14" });
            endTimeTemp.Add(new EndTime { endTime = "十五周", code = "15" });
            endTimeTemp.Add(new EndTime { endTime = "十六周", code = "16" });


            // Pickers pair up by slot: 1 and 2 give the first slot's weekday and period, 3 and 4
            // the second's, and 5 and 6 the third's, matching the reads in SaveButton_Click.
            listPicker1.DataContext = timeListTemp;
            listPicker2.DataContext = classTimeTemp;
            listPicker3.DataContext = timeListTemp;
            listPicker4.DataContext = classTimeTemp;
            listPicker5.DataContext = timeListTemp;
            listPicker6.DataContext = classTimeTemp;

            frequencyPicker.DataContext = classFrequencyTemp;

            startPicker.DataContext = startTimeTemp;
            endPicker.DataContext = endTimeTemp;

            // Hooked here so the confirmation runs on every hardware back press while this page is
            // shown.
            this.BackKeyPress += AddCourse_BackKeyPress;

        }
        /// <summary>
        /// On OK the default back navigation goes ahead; on Cancel, setting e.Cancel keeps the user
        /// on this page with the entries untouched.
        /// </summary>
        void AddCourse_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult ask = MessageBox.Show("确认停止创建课程？", "停止创建课程", MessageBoxButton.OKCancel);
            if (ask == MessageBoxResult.Cancel)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Like the back key, this returns to the page before.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // A button click starts no navigation by itself, so only the OK branch calls GoBack
            // and Cancel leaves the page as it is.
            MessageBoxResult ask = MessageBox.Show("确认停止创建课程？","停止创建课程", MessageBoxButton.OKCancel);
            if (ask == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
        }

        /// <summary>
        /// Reads every control into a fresh CourseInfo and then merges it into the stored list.
        /// Picker values are kept as the option objects themselves, cast with as, so a picker with
        /// nothing selected gives null in the record.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
                courseInfoTemp = new CourseInfo();
                courseInfoTemp.courseName = courseNameBox.Text;
                courseInfoTemp.teacherName = teacherNameBox.Text;

                StartTime startPickerTemp = startPicker.SelectedItem as StartTime;
                courseInfoTemp.startTime = startPickerTemp;

                EndTime endPickerTemp = endPicker.SelectedItem as EndTime;
                courseInfoTemp.endTime = endPickerTemp;

                ClassFrequency classFrequencyTemp = frequencyPicker.SelectedItem as ClassFrequency;
                courseInfoTemp.classFrequency = classFrequencyTemp;

                DetailInfo detailInfoTemp1 = new DetailInfo();

                TimeList listPickerTemp1 = listPicker1.SelectedItem as TimeList;
                ClassTime classTimeTemp1 = listPicker2.SelectedItem as ClassTime;
                detailInfoTemp1.timeList = listPickerTemp1;
                detailInfoTemp1.classTime = classTimeTemp1;
                detailInfoTemp1.classLocation = textBox3.Text;

                courseInfoTemp.detailInfo1 = detailInfoTemp1;

                // Frequency "1" (twice a week) fills a second slot from pickers 3 and 4 and
                // textBox4. frequencyPicker must have a selection here, because its code is read
                // without a null check.
                if (courseInfoTemp.classFrequency.code == "1")
                {
                    DetailInfo detailInfoTemp2 = new DetailInfo();

                    TimeList listPickerTemp2 = listPicker3.SelectedItem as TimeList;
                    ClassTime classTimeTemp2 = listPicker4.SelectedItem as ClassTime;
                    detailInfoTemp2.timeList = listPickerTemp2;
                    detailInfoTemp2.classTime = classTimeTemp2;
                    detailInfoTemp2.classLocation = textBox4.Text;

                    courseInfoTemp.detailInfo2 = detailInfoTemp2;
                }
                // Frequency "2" (three times a week) fills the second slot as above, plus a third
                // slot from pickers 5 and 6 and textBox5. Any other code leaves detailInfo2 and
                // detailInfo3 unset.
                if (courseInfoTemp.classFrequency.code == "2")
                {
                    DetailInfo detailInfoTemp2 = new DetailInfo();

                    TimeList listPickerTemp2 = listPicker3.SelectedItem as TimeList;
                    ClassTime classTimeTemp2 = listPicker4.SelectedItem as ClassTime;
                    detailInfoTemp2.timeList = listPickerTemp2;
                    detailInfoTemp2.classTime = classTimeTemp2;
                    detailInfoTemp2.classLocation = textBox4.Text;

                    courseInfoTemp.detailInfo2 = detailInfoTemp2;

                    DetailInfo detailInfoTemp3 = new DetailInfo();

                    TimeList listPickerTemp3 = listPicker5.SelectedItem as TimeList;
                    ClassTime classTimeTemp3 = listPicker6.SelectedItem as ClassTime;
                    detailInfoTemp3.timeList = listPickerTemp3;
                    detailInfoTemp3.classTime = classTimeTemp3;
                    detailInfoTemp3.classLocation = textBox5.Text;

                    courseInfoTemp.detailInfo3 = detailInfoTemp3;
                }

                // Courses persist in the application-wide settings under the "courseList" key.
                var settings =System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings;
                 
                ObservableCollection<CourseInfo> addCourseInfos=new ObservableCollection<CourseInfo>();
                ObservableCollection<CourseInfo> courseInfosTemp=new ObservableCollection<CourseInfo>();
                // TryGetValue always assigns its out argument, so the collection first created for
                // courseInfosTemp is replaced either way. When the key is missing it becomes null,
                // and the empty addCourseInfos list is used instead.
                settings.TryGetValue("courseList", out courseInfosTemp);
                if (courseInfosTemp != null)
                {
                    // The stored collection itself is extended, so two saved courses become three.
                    // Removing and re-adding the key then puts that same collection back under
                    // "courseList".
                    addCourseInfos = courseInfosTemp;
                    addCourseInfos.Add(courseInfoTemp);
                    settings.Remove("courseList");
                    settings.Add("courseList", addCourseInfos);
                }
                else
                {
                    // For the first course ever saved, the new one-item list becomes the stored
                    // value.
                    addCourseInfos.Add(courseInfoTemp);
                    settings.Add("courseList", addCourseInfos);
                }


                // Navigates forward to MainPage by URI rather than going back, so this page stays
                // on the back stack beneath it.
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

    }
}
