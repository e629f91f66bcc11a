// Stand-in for Microsoft.Phone.Shell: the application service and its four lifetime events, the page's
// application bar, and the app's primary live tile, which keeps the data of its last update.
using System.Collections;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        /// <summary>
        /// The mode is only stored in this stub; on Windows Phone, Disabled keeps the screen from
        /// locking while the user is idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
#pragma warning disable CS0067  // the phone here is never switched away from the app
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        internal void raiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void raiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ApplicationBar
    {
        public bool IsVisible { get; set; } = true;
        public bool IsMenuEnabled { get; set; } = true;
        public IList Buttons { get; } = new List<object>();
        public IList MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;

        internal void performClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }

    public sealed class ShellTile
    {
        internal static ShellTile primary = new ShellTile();
        internal ShellTileData data;        // what the tile shows since its last update

        // The app's primary tile comes first.
        public static IEnumerable<ShellTile> ActiveTiles => new[] { primary };

        /// <summary>
        /// Update only keeps the data here, where Phone.Screen reads it; on Windows Phone it
        /// changes the tile shown on the Start screen.
        /// </summary>
        public void Update(ShellTileData data)
        {
            this.data = data;
        }
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }
        public string BackTitle { get; set; }
        public Uri BackBackgroundImage { get; set; }
        public string BackContent { get; set; }
    }
}
