// A plain stand-in of the Windows Phone platform: XmlLanguage, and the loader of XAML behind Application.LoadComponent.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public sealed class XmlLanguage
    {
        private XmlLanguage(string ietfLanguageTag)
        {
            IetfLanguageTag = ietfLanguageTag;
        }

        public string IetfLanguageTag { get; private set; }

        public static XmlLanguage GetLanguage(string ietfLanguageTag)
        {
            return new XmlLanguage(ietfLanguageTag);
        }
    }

    /// <summary>
    /// Sets attributes that name a settable property, hooks attributes that name an event to the component's
    /// method, fills property elements and Children or Content, and registers each x:Name on the component.
    /// What no member takes (layout such as Grid.Row or Grid.RowDefinitions) is passed over.
    /// </summary>
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Build(object component, XElement root)
        {
            Fill(component, root, component);
        }

        private static void Fill(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                var property = type.GetProperty(name);
                var handler = type.GetEvent(name);
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)component).Names[attribute.Value] = target;
                }
                else if (attribute.Name.Namespace != XNamespace.None)
                {
                    continue;
                }
                else if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
                else if (property != null && property.CanWrite)
                {
                    property.SetValue(target, property.PropertyType.IsEnum
                        ? Enum.Parse(property.PropertyType, attribute.Value)
                        : Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }

            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    var value = Create(child, component);
                    var children = type.GetProperty("Children");
                    if (children != null)
                        ((IList)children.GetValue(target)).Add(value);
                    else
                        type.GetProperty("Content").SetValue(target, value);
                    continue;
                }

                var collection = type.GetProperty(child.Name.LocalName.Substring(dot + 1))?.GetValue(target);
                if (collection == null)
                    continue;
                foreach (var item in child.Elements())
                {
                    var key = item.Attribute(X + "Key");
                    if (key != null)
                        ((IDictionary)collection).Add(key.Value, Create(item, component));
                    else
                        ((IList)collection).Add(Create(item, component));
                }
            }
        }

        private static object Create(XElement element, object component)
        {
            var value = Activator.CreateInstance(ResolveType(element.Name, component.GetType().Assembly));
            Fill(value, element, component);
            return value;
        }

        /// <summary>
        /// The presentation namespace maps to this assembly's System.Windows types; "clr-namespace:N;assembly=A"
        /// to N in A, or in the component's own assembly when A is left out.
        /// </summary>
        private static Type ResolveType(XName name, Assembly own)
        {
            var ns = name.NamespaceName;
            if (!ns.StartsWith("clr-namespace:"))
            {
                return typeof(Application).Assembly.GetTypes()
                    .First(t => t.Name == name.LocalName && ("" + t.Namespace).StartsWith("System.Windows"));
            }
            var parts = ns.Substring(14).Split(new[] { ";assembly=" }, StringSplitOptions.None);
            var assembly = parts.Length > 1 ? Assembly.Load(parts[1]) : own;
            return assembly.GetType(parts[0] + "." + name.LocalName, true);
        }
    }
}
