// A plain stand-in of the Windows Phone platform: Silverlight's System.Windows types that NorwayLights uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Builds the XAML that the assembly named by "/Assembly;component/Path.xaml" embeds onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            XamlLoader.Build(component, ReadXaml(Assembly.Load(parts[0]), parts[1]));
        }

        internal static XElement ReadXaml(Assembly assembly, string path)
        {
            using (var stream = assembly.GetManifestResourceStream(path))
            {
                return XElement.Load(stream);
            }
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

    public class RoutedEventArgs : EventArgs { }

    public enum Visibility { Visible, Collapsed }

    public enum FlowDirection { LeftToRight, RightToLeft }

    public class UIElement
    {
        private static readonly Dispatcher UIThread = new Dispatcher();

        public Visibility Visibility { get; set; }
        public Dispatcher Dispatcher { get { return UIThread; } }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// The x:Names that LoadComponent registered on this element, the root of its XAML.
        /// </summary>
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public event EventHandler<RoutedEventArgs> Loaded;
        public XmlLanguage Language { get; set; }
        public FlowDirection FlowDirection { get; set; }

        public object FindName(string name)
        {
            object element;
            // Gives null for any name not registered on this very element, so only the XAML root
            // finds its names, unlike Silverlight, where any element searches its namescope.
            Names.TryGetValue(name, out element);
            return element;
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Enumerable.Empty<FrameworkElement>(); }
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var child in LogicalChildren)
            {
                child.RaiseLoaded();
            }
        }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        /// <summary>
        /// Writes the alert to the console and answers with the user's tap on OK.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // Shows no dialog and waits for no one: it prints and always answers OK, unlike
            // Windows Phone, which blocks until the user picks a button.
            Console.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
