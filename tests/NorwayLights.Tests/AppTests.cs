/*
 * Tests of the app's main page, run against the one app that Phone starts for the whole run. Each
 * test's constructor points HttpClient back at the local page server and navigates the root frame
 * to a new MainPage, so the front page is still unloaded when a test begins. Tests then drain the
 * shared dispatcher queue with Program.RunQueued, act through Program.Do commands or direct Tap
 * calls, and read controls by their x:Name. Because the app and the queue outlive each test, when
 * the queue runs and which proxy is in force decide what each assertion sees.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Norlight.Core;
using PhoneHost;
using Xunit;

namespace NorwayLights.Tests
{
    /// <summary>
    /// Each test drives a new MainPage as the host does: links followed by its WebBrowser, taps on its buttons.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Every page, including this one, is answered by the proxy in Phone, so no real network is
        /// needed.
        /// </summary>
        private static readonly Uri FrontPage = new Uri(NorlightService.NorlightUrl);
        private static readonly Uri External = new Uri("http://other.example/");

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test; Ready undoes
        /// a Closed proxy that an earlier test may have left.
        /// </summary>
        public AppTests()
        {
            Phone.Ready();
            App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        private static PhoneApplicationPage Page
        {
            // Only valid after the constructor's navigation has put a PhoneApplicationPage in the
            // frame.
            get { return (PhoneApplicationPage)App.RootFrame.Content; }
        }

        private static WebBrowser Browser
        {
            get { return (WebBrowser)Page.FindName("WebBrowser"); }
        }

        private static T Find<T>(string name)
        {
            return (T)Page.FindName(name);
        }

        private static string Background
        {
            // Throws if LayoutRoot's background is not an ImageBrush over a BitmapImage, so a test
            // fails there rather than comparing.
            get { return ((BitmapImage)((ImageBrush)Find<Grid>("LayoutRoot").Background).ImageSource).UriSource.OriginalString; }
        }

        [Fact]
        public void LaunchShowsTheFrontPageOnceItHasLoaded()
        {
            Assert.Same(App.RootFrame, Application.Current.RootVisual);
            Assert.IsType<LocalizedStrings>(Application.Current.Resources["LocalizedStrings"]);
            Assert.Contains(PhoneApplicationService.Current, Application.Current.ApplicationLifetimeObjects);
            Assert.Equal("en-US", App.RootFrame.Language.IetfLanguageTag);
            Assert.Equal(FlowDirection.LeftToRight, App.RootFrame.FlowDirection);
            Assert.Equal("/Default480x800.jpg", Background);
            // The browser stays hidden until its first page has loaded, which happens only when
            // the queue runs below.
            Assert.Equal(Visibility.Collapsed, Browser.Visibility);

            Program.RunQueued();
            Assert.Equal(FrontPage, Browser.Source);
            Assert.Equal(Visibility.Visible, Browser.Visibility);
        }

        [Fact]
        public void FailedPageAlertsHidesTheBrowserAndRequestsTheFrontPageAgain()
        {
            // With the closed port as proxy, every page request fails and raises NavigationFailed.
            HttpClient.DefaultProxy = Phone.Closed;
            var alert = Phone.Capture(() =>
            {
                // Two single steps rather than draining the queue, so the retry that the failure
                // requests is still waiting when the proxy is restored below.
                Dispatcher.RunNext();
                Dispatcher.RunNext();
            });
            // The alert is read from console output, where the MessageBox stub writes its caption
            // and text.
            Assert.Contains(Texts.CannotConnectTitle, alert);
            Assert.Equal(Visibility.Collapsed, Browser.Visibility);

            // The retry loads and shows, with no further alert.
            Phone.Ready();
            alert = Phone.Capture(Program.RunQueued);
            Assert.DoesNotContain(Texts.CannotConnectTitle, alert);
            Assert.Equal(FrontPage, Browser.Source);
            Assert.Equal(Visibility.Visible, Browser.Visibility);
        }

        [Fact]
        public void ExternalPageShowsTheToolbarAndCampaignPageHidesIt()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            // An address outside the campaign shows the toolbar; with no forward history yet,
            // forward is disabled and its inactive image is shown.
            Assert.Equal(Visibility.Visible, Find<Canvas>("ExternalUrlCanvas").Visibility);
            Assert.False(Find<Button>("btnForward").IsEnabled);
            Assert.Equal(Visibility.Visible, Find<Image>("imgForwardInactive").Visibility);

            // A campaign address counts as internal (see LibraryTests), so the toolbar hides
            // again.
            Program.Do("link http://www.aurora-campaign.example/lights");
            Assert.Equal(Visibility.Collapsed, Find<Canvas>("ExternalUrlCanvas").Visibility);
        }

        [Fact]
        public void BackAndForwardMoveThroughTheHistory()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            Program.Do("link http://third.example/");
            // History is front page, External, third; Back lands on External, which leaves one
            // forward entry and so enables forward.
            Program.Do("tap btnBack");
            Assert.Equal(External, Browser.Source);
            Assert.True(Find<Button>("btnForward").IsEnabled);
            Assert.Equal(Visibility.Collapsed, Find<Image>("imgForwardInactive").Visibility);

            Program.Do("tap btnForward");
            Assert.Equal(new Uri("http://third.example/"), Browser.Source);
        }

        [Fact]
        public void HomeClearsTheHistoryAndLoadsTheFrontPage()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            Program.Do("tap btnHome");
            Assert.Equal(FrontPage, Browser.Source);
            Assert.Equal(Visibility.Collapsed, Find<Canvas>("ExternalUrlCanvas").Visibility);
            // PressBack returning false shows that no back entry survived Home.
            Assert.False(Page.PressBack());
        }

        [Fact]
        public void RefreshReloadsTheCurrentPageWithoutANewEntry()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            Program.Do("link http://third.example/");
            Program.Do("tap btnBack");
            Program.Do("tap btnRefresh");
            // Still on External with forward enabled: Refresh neither moves in the history nor
            // drops the forward entry.
            Assert.Equal(External, Browser.Source);
            Assert.True(Find<Button>("btnForward").IsEnabled);
        }

        [Fact]
        public void OpenInBrowserHandsTheCurrentPageToThePhonesBrowser()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            Assert.Contains("WebBrowserTask: " + External, Phone.Capture(() => Program.Do("tap btnOpenBrowser")));

            // Home has cleared the history and its page is not yet recorded: Open in browser and Refresh have nothing to act on.
            Find<Button>("btnHome").Tap();
            // The taps here are direct, so the navigation Home queued has not run yet and no
            // current page is recorded.
            Assert.DoesNotContain("WebBrowserTask", Phone.Capture(() => Find<Button>("btnOpenBrowser").Tap()));
            Find<Button>("btnRefresh").Tap();
            Program.RunQueued();
            // Only this run loads Home's page; Refresh added nothing, so the front page is what
            // shows.
            Assert.Equal(FrontPage, Browser.Source);
        }

        [Fact]
        public void HardwareBackGoesBackAPageThenClosesTheApp()
        {
            Program.RunQueued();
            Program.Do("link " + External);
            // Do returns whether the back press was handled: true while there is a page to go back
            // to, false once the app would close.
            Assert.True(Program.Do("back"));
            Assert.Equal(FrontPage, Browser.Source);
            Assert.False(Program.Do("back"));
        }

        [Fact]
        public void RotationSetsTheBackgroundForTheOrientation()
        {
            Program.Do("rotate LandscapeLeft");
            // Landscape takes the 800x480 image and portrait the 480x800 one.
            Assert.Equal("/Default800x480.jpg", Background);
            Program.Do("rotate Portrait");
            Assert.Equal("/Default480x800.jpg", Background);
        }

        [Fact]
        public void ResumeClearsThePageBackStack()
        {
            Program.RunQueued();
            var page = Page;
            Program.Do("resume");
            // RemoveBackEntry giving null means the back stack is empty after resume.
            Assert.Null(App.RootFrame.RemoveBackEntry());
            // Resume rebuilt the page, so the instance taken before differs from the current one.
            Assert.NotSame(page, Page);
        }
    }
}
