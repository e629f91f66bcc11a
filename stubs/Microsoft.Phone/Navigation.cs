// Stand-in for Windows Phone's page navigation: PhoneApplicationPage and PhoneApplicationFrame
// (Microsoft.Phone.Controls) and System.Windows.Navigation. A page is found by the path of its .xaml
// resource, and navigation happens at once.
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public ApplicationBar ApplicationBar { get; set; }
        public event EventHandler<CancelEventArgs> BackKeyPress;

        // Raises BackKeyPress; true when no handler cancelled it.
        internal bool pressBack()
        {
            var e = new CancelEventArgs();
            BackKeyPress?.Invoke(this, e);
            return !e.Cancel;
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        internal static PhoneApplicationFrame created;     // the frame that the phone navigates
        readonly Stack<(PhoneApplicationPage page, Uri uri)> backStack = new Stack<(PhoneApplicationPage, Uri)>();
        Uri source;

        public PhoneApplicationFrame()
        {
            created = this;
        }

        public object Content { get; private set; }
        public bool CanGoBack => backStack.Count > 0;
        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        // Creates the page class that the .xaml's x:Class names and shows it. A failure raises
        // NavigationFailed, and is thrown on unless a handler has handled it.
        public bool Navigate(Uri source)
        {
            PhoneApplicationPage page;
            try
            {
                // The whole OriginalString, less its leading slash, names the resource, so a uri
                // with a query string finds no page; the real frame passes the query to the page's
                // NavigationContext.
                Assembly app = Application.Current.GetType().Assembly;
                using Stream xaml = app.GetManifestResourceStream(source.OriginalString.TrimStart('/'))
                    ?? throw new InvalidOperationException("No page at " + source);
                string className = (string)XDocument.Load(xaml).Root.Attribute(XamlLoader.x + "Class");
                page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(className, true));
            }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                var failed = new NavigationFailedEventArgs(source, e);
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                    ExceptionDispatchInfo.Throw(e);
                return false;
            }
            if (Content != null)
                backStack.Push(((PhoneApplicationPage)Content, this.source));
            show(page, source);
            return true;
        }

        // Returns to the earlier page instance.
        public void GoBack()
        {
            var (page, uri) = backStack.Pop();
            show(page, uri);
        }

        /// <summary>
        /// Unlike the real frame, neither OnNavigatedTo nor OnNavigatedFrom is called, since this
        /// stub page has neither; only Navigated and Loaded are raised.
        /// </summary>
        void show(PhoneApplicationPage page, Uri uri)
        {
            Content = page;
            source = uri;
            page.NavigationService = new NavigationService(this);
            Navigated?.Invoke(this, new NavigationEventArgs(page, uri));
            page.raiseLoaded();
        }
    }
}

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; }
        public Uri Uri { get; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);
}
