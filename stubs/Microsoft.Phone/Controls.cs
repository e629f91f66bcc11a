// Stand-in for the Silverlight controls (System.Windows.Controls) and the Windows Phone Toolkit's pickers
// (Microsoft.Phone.Controls) that the app's pages name. They keep their values; layout is not kept.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class ItemsControl : FrameworkElement
    {
        IEnumerable itemsSource;
        internal bool itemsSourceBound;     // ItemsSource="{Binding}": the items follow DataContext

        public IEnumerable ItemsSource
        {
            get { return itemsSourceBound ? DataContext as IEnumerable : itemsSource; }
            set { itemsSource = value; itemsSourceBound = false; }
        }

        public DataTemplate ItemTemplate { get; set; }

        internal List<object> items
        {
            get { return ItemsSource?.Cast<object>().ToList() ?? new List<object>(); }
        }
    }

    public class ListBox : ItemsControl
    {
        object selected;

        // An item that has left the list is no longer selected.
        public object SelectedItem
        {
            get { return items.Contains(selected) ? selected : null; }
            set { selected = value; }
        }

        public int SelectedIndex
        {
            get { return items.IndexOf(SelectedItem); }
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class ListPicker : ItemsControl
    {
        object picked;

        // The first item is selected until another one is picked.
        public object SelectedItem
        {
            get { var all = items; return all.Contains(picked) ? picked : all.FirstOrDefault(); }
            set { picked = value; }
        }
    }

    // Both pickers hold the current date and time until they are set.
    public class DateTimePickerBase : FrameworkElement
    {
        public DateTime? Value { get; set; } = DateTime.Now;
    }

    public class DatePicker : DateTimePickerBase
    {
    }

    public class TimePicker : DateTimePickerBase
    {
    }
}
