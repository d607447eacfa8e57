// A plain stand-in of the Windows Phone platform: Silverlight's controls, brushes, navigation and dispatcher types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public Brush Background { get; set; }
        public IList<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Children.OfType<FrameworkElement>(); }
        }
    }

    public class Grid : Panel { }

    public class Canvas : Panel { }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return Enumerable.OfType<FrameworkElement>(new[] { Content }); }
        }
    }

    public class Button : ContentControl
    {
        public bool IsEnabled { get; set; } = true;
        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>
        /// The user's tap; a disabled button takes none.
        /// </summary>
        internal void Tap()
        {
            if (IsEnabled)
                Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Image : FrameworkElement { }
}

namespace System.Windows.Media
{
    public class Brush { }

    public class ImageSource { }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh, Reset }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri, NavigationMode navigationMode)
        {
            Uri = uri;
            NavigationMode = navigationMode;
        }

        public Uri Uri { get; private set; }
        public NavigationMode NavigationMode { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs { }

    public class JournalEntry
    {
        public Uri Source { get; internal set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The one UI thread: BeginInvoke queues the work, and the host runs it.
    /// </summary>
    public class Dispatcher
    {
        private static readonly Queue<Action> Queued = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            // Work waits in one static queue, shared by every Dispatcher, and runs only when
            // RunNext is called, unlike Silverlight, whose UI thread runs it by itself.
            Queued.Enqueue(a);
        }

        /// <summary>
        /// Runs the next queued work; false when nothing is queued.
        /// </summary>
        internal static bool RunNext()
        {
            if (Queued.Count == 0)
                return false;
            Queued.Dequeue()();
            return true;
        }
    }
}
