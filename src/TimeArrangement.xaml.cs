/*
 * Lets the user edit one date and the start and end times of six class periods, kept in
 * application settings under the "timeSettings" key. The constructor fills the pickers from any
 * saved TimeSettingList. The save button builds a fresh list from the pickers, replaces the stored
 * entry and navigates to the main page. The back key and the cancel button both ask for
 * confirmation before leaving.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Device.Location;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Notification;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;

namespace Curriculum_schedule
{
    public partial class TimeArrangement : PhoneApplicationPage
    {
        public TimeArrangement()
        {
            InitializeComponent();

            var settings = IsolatedStorageSettings.ApplicationSettings;
            TimeSettingList settingList = new TimeSettingList();
            // The out argument overwrites the new instance, and a missing key leaves settingList
            // null, so the pickers then keep their XAML defaults.
            settings.TryGetValue<TimeSettingList>("timeSettings", out settingList);
            if (settingList != null)
            {
                // Each picker pairs with one field in order: odd timePicker numbers are period
                // starts, even ones period ends.
                datePicker1.Value = settingList.statTime;
                timePicker1.Value = settingList.class1S;
                timePicker2.Value = settingList.class1E;
                timePicker3.Value = settingList.class2S;
                timePicker4.Value = settingList.class2E;
                timePicker5.Value = settingList.class3S;
                timePicker6.Value = settingList.class3E;
                timePicker7.Value = settingList.class4S;
                timePicker8.Value = settingList.class4E;
                timePicker9.Value = settingList.class5S;
                timePicker10.Value = settingList.class5E;
                timePicker11.Value = settingList.class6S;
                timePicker12.Value = settingList.class6E;
            }

            // Press back key event
            BackKeyPress += new EventHandler<CancelEventArgs>(TimeArrangement_BackKeyPress);
        }

        // When the back key is pressed, ask whether to stop editing
        void TimeArrangement_BackKeyPress(object sender, CancelEventArgs e)
        {
            // Stop editing time settings
            var msgResult = MessageBox.Show("确认停止编辑时间安排？", "停止编辑时间安排", MessageBoxButton.OKCancel);

            // Click the cancel button
            // Do not close the page
            if (msgResult == MessageBoxResult.Cancel)
            {
                // Cancelling the event keeps the page open; on OK the default back navigation goes
                // ahead and nothing is saved.
                e.Cancel = true;
            }
        }

        // Save the edit of the time settings
        private void saveIconButton_Click(object sender, EventArgs e)
        {
            var settings = IsolatedStorageSettings.ApplicationSettings;
            TimeSettingList settingList = new TimeSettingList();
            // The first .Value is the picker's nullable DateTime, so an empty picker throws here
            // before anything is stored.
            settingList.statTime = datePicker1.Value.Value;
            settingList.class1S = timePicker1.Value.Value;
            settingList.class1E = timePicker2.Value.Value;
            settingList.class2S = timePicker3.Value.Value;
            settingList.class2E = timePicker4.Value.Value;
            settingList.class3S = timePicker5.Value.Value;
            settingList.class3E = timePicker6.Value.Value;
            settingList.class4S = timePicker7.Value.Value;
            settingList.class4E = timePicker8.Value.Value;
            settingList.class5S = timePicker9.Value.Value;
            settingList.class5E = timePicker10.Value.Value;
            settingList.class6S = timePicker11.Value.Value;
            settingList.class6E = timePicker12.Value.Value;

            // Add throws if the key already exists, so the old entry is removed first; Remove does
            // nothing when the key is absent.
            settings.Remove("timeSettings");
            settings.Add("timeSettings", settingList);
            // This pushes a new main page onto the back stack rather than returning to the
            // previous one.
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        // Stop editing the time settings and
        // redirect to home page
        private void cancelIconButton_Click(object sender, EventArgs e)
        {
            var msgResult = MessageBox.Show("确认停止编辑时间安排？", "停止编辑时间安排", MessageBoxButton.OKCancel);

            // Click the ok button
            if (msgResult == MessageBoxResult.OK)
            {
                // Leaving through this navigation skips saving, so unsaved picker changes are
                // discarded.
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
        }
    }
}
