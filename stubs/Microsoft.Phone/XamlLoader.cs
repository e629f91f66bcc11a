// Stand-in for Silverlight's XAML parser behind Application.LoadComponent: creates the elements whose
// types this stand-in has, keeps the named ones for FindName, sets the attributes that match a property,
// hooks event attributes to the methods of the component, fills the property elements it has, and skips
// the rest (styles, resources, layout). An unknown element's children are still loaded.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        // The uri is "/Assembly;component/Path.xaml"; the resource is named by its path.
        internal static void load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/") + 1 + "component/".Length);
            using Stream xaml = component.GetType().Assembly.GetManifestResourceStream(path)
                ?? throw new InvalidOperationException("No XAML resource " + path);
            fill(component, XDocument.Load(xaml).Root, component);
        }

        static void fill(object target, XElement element, object component)
        {
            var scope = component as FrameworkElement;
            foreach (XAttribute a in element.Attributes())
            {
                string name = a.Name.LocalName;
                if (a.Name == x + "Name" && scope != null)
                    scope.names[a.Value] = target;
                if (a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None || name.Contains('.'))
                    continue;
                EventInfo ev = target.GetType().GetEvent(name);
                if (ev != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(a.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?? throw new InvalidOperationException("No method " + a.Value + " for " + name);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, handler));
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(name);
                // Of the markup extensions, only a Binding on an ItemsControl's ItemsSource has an
                // effect here; other {…} values such as StaticResource or Binding are left unset,
                // where Silverlight's parser resolves them.
                if (a.Value.StartsWith("{Binding") && target is ItemsControl list && name == "ItemsSource")
                    list.itemsSourceBound = true;
                else if (property != null && property.CanWrite && !a.Value.StartsWith("{"))
                    property.SetValue(target, property.PropertyType == typeof(Uri)
                        ? new Uri(a.Value, UriKind.RelativeOrAbsolute)
                        : Convert.ChangeType(a.Value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    object created = create(child, component);
                    if (target is ApplicationBar bar && created != null)
                        bar.Buttons.Add(created);
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1));
                if (property == null)
                    continue;
                foreach (XElement value in child.Elements())
                {
                    object created = create(value, component);
                    if (created == null)
                        continue;
                    if (property.GetValue(target) is IList items)
                        items.Add(created);
                    else
                        property.SetValue(target, created);
                }
            }
        }

        static object create(XElement element, object component)
        {
            Type type = typeOf(element.Name);
            if (type == typeof(DataTemplate))
            {
                var template = new DataTemplate();
                foreach (XAttribute a in element.Descendants().Attributes())
                {
                    // Only the first property path of each Binding is kept, whereas Silverlight
                    // keeps the whole template and builds its elements for each item.
                    Match binding = Regex.Match(a.Value, @"^\{Binding\s+(?:Path=)?(\w+)");
                    if (binding.Success)
                        template.paths.Add(binding.Groups[1].Value);
                }
                return template;
            }
            // An element of an unknown type is skipped here, while Silverlight's parser throws a
            // XamlParseException for a type it cannot find.
            if (type == null)
            {
                foreach (XElement child in element.Elements().Where(c => !c.Name.LocalName.Contains('.')))
                    create(child, component);
                return null;
            }
            object target = Activator.CreateInstance(type);
            if (target is FrameworkElement shown && component is FrameworkElement scope)
                scope.elements.Add(shown);
            fill(target, element, component);
            return target;
        }

        // The default namespace holds System.Windows.Controls and System.Windows; "clr-namespace:N" holds N.
        static Type typeOf(XName name)
        {
            string ns = name.NamespaceName;
            string[] spaces = ns == presentation ? new[] { "System.Windows.Controls", "System.Windows" }
                : ns.StartsWith("clr-namespace:") ? new[] { ns.Substring("clr-namespace:".Length).Split(';')[0] }
                : new string[0];
            return spaces.Select(s => typeof(XamlLoader).Assembly.GetType(s + "." + name.LocalName)).FirstOrDefault(t => t != null);
        }
    }
}
