// A plain stand-in of the Windows Phone platform's WebBrowser: it fetches each page but renders nothing.
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class WebBrowser : FrameworkElement
    {
        public bool IsScriptEnabled { get; set; }
        public bool IsGeolocationEnabled { get; set; }
        public Uri Source { get; private set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationEventArgs> LoadCompleted;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Queues a GET of the Uri, through the proxy in force; any HTTP response raises Navigated and then
        /// LoadCompleted, and no response raises NavigationFailed.
        /// </summary>
        public void Navigate(Uri uri)
        {
            Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    using (var client = new HttpClient())
                    {
                        client.GetAsync(uri).Result.Dispose();
                    }
                }
                catch (Exception)
                {
                    NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                    return;
                }
                Source = uri;
                var args = new NavigationEventArgs(uri, NavigationMode.New);
                Navigated?.Invoke(this, args);
                LoadCompleted?.Invoke(this, args);
            });
        }
    }
}
