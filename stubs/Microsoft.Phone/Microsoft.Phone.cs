// A plain stand-in of the Windows Phone platform: Microsoft.Phone's frame, page, application service and tasks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<JournalEntry> _backStack = new Stack<JournalEntry>();
        private Uri _source;

        public event EventHandler<NavigationEventArgs> Navigated;
        /// <summary>
        /// Never raised in this stub: a page type that cannot be found throws from Navigate, while
        /// the phone's frame would report the failure here instead.
        /// </summary>
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// This navigation finishes before Navigate returns and nothing can cancel it, so the
        /// result is always true; on the phone the frame navigates asynchronously.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Navigate(source, NavigationMode.New);
            return true;
        }

        /// <summary>
        /// A new navigation creates the page whose XAML the Uri names and keeps the one before on the back
        /// stack; a reset one stays on the current page. Navigated comes first, then Loaded on the new page.
        /// </summary>
        internal void Navigate(Uri source, NavigationMode mode)
        {
            if (mode == NavigationMode.Reset)
            {
                Navigated?.Invoke(this, new NavigationEventArgs(source, mode));
                return;
            }
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Application.ReadXaml(assembly, source.OriginalString.TrimStart('/'));
            var page = (FrameworkElement)Activator.CreateInstance(assembly.GetType(xaml.Attribute(XamlLoader.X + "Class").Value, true));
            if (_source != null)
                _backStack.Push(new JournalEntry { Source = _source });
            _source = source;
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs(source, mode));
            page.RaiseLoaded();
        }

        public JournalEntry RemoveBackEntry()
        {
            return _backStack.Count > 0 ? _backStack.Pop() : null;
        }
    }

    public enum PageOrientation { Portrait, Landscape, LandscapeLeft, LandscapeRight }

    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs(PageOrientation orientation)
        {
            Orientation = orientation;
        }

        public PageOrientation Orientation { get; private set; }
    }

    public class PhoneApplicationPage : ContentControl
    {
        private PageOrientation _orientation;

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        /// <summary>
        /// A new orientation, the phone turned, raises OrientationChanged.
        /// </summary>
        public PageOrientation Orientation
        {
            get { return _orientation; }
            set
            {
                if (_orientation == value)
                    return;
                _orientation = value;
                OrientationChanged?.Invoke(this, new OrientationChangedEventArgs(value));
            }
        }

        protected virtual void OnBackKeyPress(CancelEventArgs e) { }

        /// <summary>
        /// The hardware Back key; true when the page cancelled it.
        /// </summary>
        internal bool PressBack()
        {
            var e = new CancelEventArgs();
            OnBackKeyPress(e);
            return e.Cancel;
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        /// <summary>
        /// This value is only stored here; on the phone, Disabled stops the screen from locking
        /// while the user is idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseActivated()
        {
            Activated?.Invoke(this, new ActivatedEventArgs());
        }

        internal void RaiseDeactivated()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs());
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        /// <summary>
        /// Hands the Uri to the phone's browser, which this stand-in only names.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("WebBrowserTask: " + Uri);
        }
    }
}
