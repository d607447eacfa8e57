/*
 * Hosts one WebBrowser that shows the campaign start page, hidden over an orientation-matched
 * background image until a page finishes loading. The browser's Navigated event feeds
 * WebBrowserHelper, whose history drives the hardware back key and the on-page Back, Forward,
 * Refresh, Home and open-in-browser buttons. Pages outside the campaign's own sites reveal a
 * canvas of those controls. A failed navigation shows an alert, hides the browser and reloads the
 * start page.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using FenviZa.Core;
using Norlight.Core;
using Norlight.WindowsPhone;

namespace NorwayLights
{
    public partial class MainPage : PhoneApplicationPage
    {
        private readonly WebBrowserHelper _webBrowserHelper;
        /// <summary>
        /// Set once the first page has finished loading.
        /// </summary>
        private bool _isDisplayingWebSite;

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            SetBackgroundImage(Orientation);
            // Collapsed until LoadCompleted, so the background image shows during the first load.
            WebBrowser.Visibility = Visibility.Collapsed;
            WebBrowser.IsScriptEnabled = true;
            WebBrowser.IsGeolocationEnabled = true;
            
            // Created before the handlers are attached, since WebBrowserOnNavigated uses it.
            _webBrowserHelper = new WebBrowserHelper(WebBrowser);

            // The start page is requested once the control has loaded, not here in the
            // constructor.
            WebBrowser.Loaded += WebBrowserOnLoaded;
            WebBrowser.LoadCompleted += WebBrowserOnLoadCompleted;
            WebBrowser.NavigationFailed += WebBrowserOnNavigationFailed;
            WebBrowser.Navigated += WebBrowserOnNavigated;
        }

        #region Events

        private void WebBrowserOnLoaded(object sender, RoutedEventArgs e)
        {
            Logger.Debug("WebBrowserOnLoaded");
            LoadNorlightsFrontPage();
        }

        private void WebBrowserOnNavigated(object sender, NavigationEventArgs navigationEventArgs)
        {
            var uri = navigationEventArgs.Uri;
            // History is updated before DisplayExternalIcons reads CanGoForward, so the Forward
            // button reflects this navigation.
            _webBrowserHelper.Navigated(uri);
            var isInternalUrl = IsInternalOrErrorUrl(uri.ToString());
            DisplayExternalIcons(isInternalUrl);
        }

        private void WebBrowserOnLoadCompleted(object sender, NavigationEventArgs nargs)
        {
            Logger.Debug("WebBrowserOnLoadCompleted");
            WebBrowser.Visibility = Visibility.Visible;
            _isDisplayingWebSite = true;
        }

        private void WebBrowserOnNavigationFailed(object sender, NavigationFailedEventArgs navigationFailedEventArgs)
        {
            // Every failure shows the alert, which then hides the browser and reloads the start
            // page.
            Logger.Debug("WebBrowserOnNavigationFailed");
            if (_isDisplayingWebSite)
            {
                ShowConnectionErrorAlert();
                return;
            }
            ShowConnectionErrorAlert();
        }

        #endregion Events

        private void LoadNorlightsFrontPage()
        {
            Logger.Debug("LoadNorlightsFrontPage");
            // Queued on the dispatcher, so hiding and navigating run after the current handler
            // returns.
            Dispatcher.BeginInvoke(() =>
                                       {
                                           WebBrowser.Visibility = Visibility.Collapsed;
                                           var uri = new Uri(NorlightService.NorlightUrl);
                                           WebBrowser.Navigate(uri);
                                       });
        }

        private void ShowConnectionErrorAlert()
        {
            // Blocks until the user dismisses the alert.
            System.Windows.MessageBox.Show(Texts.CannotConnectMessage,
                               Texts.CannotConnectTitle,
                               MessageBoxButton.OK);
            WebBrowser.Visibility = Visibility.Collapsed;

            // Waits one second after the alert is dismissed before queuing the reload of the start
            // page.
            Thread.Sleep(1000); 
            LoadNorlightsFrontPage();
        }
 
        // Handle orientation change
        private void OnOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            SetBackgroundImage(e.Orientation);
        }

        private void SetBackgroundImage(PageOrientation orientation)
        {
            // All three landscape values take the 800x480 image; portrait and any other
            // orientation take the 480x800 image.
            switch (orientation)
            {
                case PageOrientation.Landscape:
                case PageOrientation.LandscapeLeft:
                case PageOrientation.LandscapeRight:
                    const string defaultLandscapeBackImage = "/Default800x480.jpg";
                    LayoutRoot.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri(defaultLandscapeBackImage, UriKind.Relative)) };
                    break;
                default:
                    const string defaultPortraitBackImage = "/Default480x800.jpg";
                    LayoutRoot.Background = new ImageBrush { ImageSource = new BitmapImage(new Uri(defaultPortraitBackImage, UriKind.Relative)) };
                    break;
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // While the helper has earlier pages, Back navigates among them and the key press is
            // cancelled; otherwise the default back handling runs.
            if (_webBrowserHelper.CanGoBack)
            {
                _webBrowserHelper.GoBack();
                e.Cancel = true;
            }
        }

        private void DisplayExternalIcons(bool isOnInternalUrl)
        {
            if (isOnInternalUrl)
            {
                ExternalUrlCanvas.Visibility = Visibility.Collapsed;
            }
            else
            {
                ExternalUrlCanvas.Visibility = Visibility.Visible;
                btnForward.IsEnabled = _webBrowserHelper.CanGoForward;
                // The inactive Forward image is shown exactly when Forward is disabled.
                imgForwardInactive.Visibility = _webBrowserHelper.CanGoForward ? Visibility.Collapsed: Visibility.Visible;
            }
        }

        private bool IsInternalOrErrorUrl(string url)
        {
            return url.StartsWith("res://") || NorlightService.IsInternalUrl(url);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            if (_webBrowserHelper.CanGoBack)
            {
                _webBrowserHelper.GoBack();
                return;
            }
        }

        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            if (_webBrowserHelper.CanGoForward)
            {
                _webBrowserHelper.GoForward();
                return;
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the current entry without adding history; does nothing when the history is
            // empty.
            _webBrowserHelper.Refresh();
        }

        private void btnOpenBrowser_Click(object sender, RoutedEventArgs e)
        {
            // The helper history is empty right after Home has cleared it: nothing to open yet.
            if (_webBrowserHelper.Uri == null)
            {
                return;
            }
            // Hands the helper's current history entry to the system web browser.
            var webBrowserTask = new WebBrowserTask { Uri = _webBrowserHelper.Uri};
            webBrowserTask.Show();
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // History is cleared first, so once the start page is recorded it is the only entry
            // and Back has nothing to return to.
            _webBrowserHelper.ClearHistory();
            WebBrowser.Navigate(new Uri(NorlightService.NorlightUrl));
        }
    }
}
