// Stand-in for the phone itself: it starts the installed app on the page that the app's manifest names,
// shows what the screen would as text, and reads typed lines (see README). Back on the first page, or the
// end of input, closes the app; an exception that the app does not handle ends it.
using System.Collections;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

public class Phone
{
    readonly Assembly app;

    // The app's settings are kept in storageFolder.
    public Phone(Assembly app, string storageFolder)
    {
        this.app = app;
        IsolatedStorageSettings.open(storageFolder);
        ShellTile.primary = new ShellTile();
    }

    public PhoneApplicationFrame Frame { get; private set; }
    public PhoneApplicationPage Page => (PhoneApplicationPage)Frame.Content;
    public StandardTileData Tile => (StandardTileData)ShellTile.primary.data;

    static int Main(string[] args)
    {
        string name = typeof(Phone).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "App").Value;
        string storage = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "phone", name);
        try
        {
            new Phone(Assembly.Load(name), storage).Run();
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine("The app has ended: " + e);
            return 1;
        }
    }

    // Starts the app, then takes the typed lines until it closes.
    public void Run()
    {
        Start();
        Console.Write(Screen());
        for (string line; (line = Typing.readLine()) != null && Type(line);)
            Console.Write(Screen());
        Close();
    }

    // Creates the app, navigates its frame to the manifest's page and raises Launching.
    public void Start()
    {
        guard(() =>
        {
            Activator.CreateInstance(app.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
            Frame = PhoneApplicationFrame.created;
            XDocument manifest = XDocument.Load(app.GetManifestResourceStream("Properties/WMAppManifest.xml"));
            string page = (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
            Frame.Navigate(new Uri("/" + page, UriKind.Relative));
            PhoneApplicationService.Current.raiseLaunching();
            return true;
        });
    }

    // Does one typed line; false when it closes the app.
    public bool Type(string line)
    {
        return guard(() => type(line));
    }

    // Raises Closing and saves the app's settings.
    public void Close()
    {
        PhoneApplicationService.Current.raiseClosing();
        IsolatedStorageSettings.ApplicationSettings.Save();
        Console.WriteLine("(closed)");
    }

    // An exception from the app goes to Application.UnhandledException, and on unless it is handled.
    static bool guard(Func<bool> action)
    {
        try
        {
            return action();
        }
        catch (Exception e) when (Application.Current.raiseUnhandledException(e))
        {
            return true;
        }
    }

    bool type(string line)
    {
        PhoneApplicationPage page = Page;
        if (line == "back")
        {
            if (!page.pressBack())
                return true;
            if (!Frame.CanGoBack)
                return false;
            Frame.GoBack();
            return true;
        }
        ApplicationBarMenuItem item = barItems(page).FirstOrDefault(b => b.Text == line);
        if (item != null)
        {
            item.performClick();
            return true;
        }
        int space = line.IndexOf(' ');
        object control = space > 0 ? page.FindName(line.Substring(0, space)) : null;
        string value = space > 0 ? line.Substring(space + 1).Trim() : "";
        bool done = control switch
        {
            TextBox box => set(() => box.Text = value),
            DatePicker date => DateTime.TryParse(value, out DateTime day) && set(() => date.Value = day.Date),
            TimePicker time => TimeSpan.TryParse(value, out TimeSpan t) && set(() => time.Value = DateTime.Today + t),
            ListPicker picker => entry(picker, value) is object picked && set(() => picker.SelectedItem = picked),
            ListBox list => entry(list, value) is object chosen && set(() => list.SelectedItem = chosen),
            _ => false
        };
        if (!done)
            Console.WriteLine("? Type a button's or menu item's text, \"back\", or a control's name and a value.");
        return true;
    }

    static bool set(Action action)
    {
        action();
        return true;
    }

    static IEnumerable<ApplicationBarMenuItem> barItems(PhoneApplicationPage page)
    {
        ApplicationBar bar = page.ApplicationBar;
        if (bar == null || !bar.IsVisible)
            return [];
        IEnumerable items = bar.IsMenuEnabled ? bar.Buttons.Cast<object>().Concat(bar.MenuItems.Cast<object>()) : bar.Buttons;
        return items.Cast<ApplicationBarMenuItem>();
    }

    // An entry by its shown text, or by its number in the list.
    static object entry(ItemsControl list, string value)
    {
        List<object> items = list.items;
        return items.FirstOrDefault(i => show(list, i) == value)
            ?? (int.TryParse(value, out int n) && n >= 1 && n <= items.Count ? items[n - 1] : null);
    }

    // An item as its template binds it.
    static string show(ItemsControl list, object item)
    {
        if (list.ItemTemplate == null || list.ItemTemplate.paths.Count == 0)
            return Convert.ToString(item);
        return string.Join("  ", list.ItemTemplate.paths.Select(p => item.GetType().GetProperty(p)?.GetValue(item)));
    }

    // The page's texts and named controls with their values, the app bar, and the tile after an update.
    public string Screen()
    {
        PhoneApplicationPage page = Page;
        var screen = new StringBuilder("────────────\n");
        foreach (FrameworkElement e in page.elements)
        {
            string name = page.names.FirstOrDefault(n => n.Value == e).Key;
            string value = e switch
            {
                TextBlock text => text.Text,
                TextBox box => "[" + box.Text + "]",
                DatePicker date => date.Value?.ToString("yyyy-MM-dd"),
                TimePicker time => time.Value?.ToString("HH:mm"),
                ListPicker picker => show(picker, picker.SelectedItem) + "    (" + string.Join(" | ", picker.items.Select(i => show(picker, i))) + ")",
                ListBox list => string.Concat(list.items.Select((item, i) =>
                    "\n  " + (item == list.SelectedItem ? "> " : "  ") + (i + 1) + ". " + show(list, item))),
                _ => null
            };
            if (name != null && value != null)
                screen.AppendLine(name + ": " + value);
            else if (!string.IsNullOrEmpty(value))
                screen.AppendLine(value);
        }
        ApplicationBar bar = page.ApplicationBar;
        if (bar != null && bar.IsVisible)
            screen.AppendLine("app bar: " + string.Join(" ", bar.Buttons.Cast<ApplicationBarMenuItem>().Select(b => "[" + b.Text + "]"))
                + (bar.IsMenuEnabled && bar.MenuItems.Count > 0 ? "   menu: " + string.Join(" ", bar.MenuItems.Cast<ApplicationBarMenuItem>().Select(b => "[" + b.Text + "]")) : ""));
        if (Tile != null)
            screen.AppendLine("tile: " + Tile.Title + " | back: " + Tile.BackTitle + " | " + Tile.BackContent?.Replace("\n", " / "));
        return screen.ToString();
    }
}
