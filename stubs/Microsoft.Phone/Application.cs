// Stand-in for Silverlight for Windows Phone's System.Windows: Application, the element base classes,
// RoutedEventArgs, DataTemplate and the host settings, with what the app's files and XAML use.
using System.Collections;
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        // Loads the .xaml resource that the uri names into component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.load(component, resourceLocator);
        }

        // Raises UnhandledException; true when a handler has handled it.
        internal bool raiseUnhandledException(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(e, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // The named elements of the .xaml loaded into this element, and all of its elements in document order.
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
        internal readonly List<FrameworkElement> elements = new List<FrameworkElement>();

        public object DataContext { get; set; }
        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            return names.GetValueOrDefault(name);
        }

        internal void raiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    // An item template, kept as the property paths that its bindings show.
    public class DataTemplate
    {
        internal List<string> paths = new List<string>();
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
