// Stand-ins for namespaces that the app's files only import: one empty type each, so that their usings stay.
namespace System.Windows.Documents
{
    public class TextElement
    {
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}

namespace System.Device.Location
{
    public class GeoCoordinate
    {
    }
}

namespace Microsoft.Phone.Notification
{
    public class HttpNotificationChannel
    {
    }
}
