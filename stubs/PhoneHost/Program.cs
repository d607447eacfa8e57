// The start, a plain stand-in for the phone: it does the phone's part for NorwayLights and no more. It creates
// App, raises Launching, navigates to the manifest's start page and runs the queued work; then it reads what
// the user does, one command a line, and prints what the screen shows after each.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using NorwayLights;

namespace PhoneHost
{
    public static class Program
    {
        private static Uri _startPage;

        public static void Main()
        {
            Start();
            Print();
            string line;
            while ((line = Console.ReadLine()) != null && Do(line))
            {
                Print();
            }
        }

        public static void Start()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            _startPage = new Uri("/" + manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value, UriKind.Relative);
            new App();
            PhoneApplicationService.Current.RaiseLaunching();
            App.RootFrame.Navigate(_startPage);
            RunQueued();
        }

        /// <summary>
        /// link URL, tap NAME, back, rotate ORIENTATION, resume or quit; false when the app has closed.
        /// </summary>
        public static bool Do(string command)
        {
            var words = command.Split(' ');
            var page = (PhoneApplicationPage)App.RootFrame.Content;
            var service = PhoneApplicationService.Current;
            switch (words[0])
            {
                case "link":
                    page.Names.Values.OfType<WebBrowser>().First().Navigate(new Uri(words[1]));
                    break;
                case "tap":
                    ((Button)page.FindName(words[1])).Tap();
                    break;
                case "back":
                    if (page.PressBack())
                        break;
                    // Here any Back that the page lets through closes the app, even with pages on
                    // the back stack; the phone would go back to the previous page and raise
                    // Closing only from the first page.
                    service.RaiseClosing();
                    return false;
                case "rotate":
                    page.Orientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), words[1]);
                    break;
                case "resume":
                    // The app leaves and comes back at once, with no time between Deactivated and
                    // Activated; then the frame gets a Reset navigation followed by a new one to
                    // the start page.
                    service.RaiseDeactivated();
                    service.RaiseActivated();
                    App.RootFrame.Navigate(_startPage, NavigationMode.Reset);
                    App.RootFrame.Navigate(_startPage);
                    break;
                case "quit":
                    service.RaiseClosing();
                    return false;
                default:
                    Console.WriteLine("Commands: link URL, tap NAME, back, rotate ORIENTATION, resume, quit");
                    break;
            }
            RunQueued();
            return true;
        }

        public static void RunQueued()
        {
            while (Dispatcher.RunNext())
            {
            }
        }

        private static void Print()
        {
            var page = (PhoneApplicationPage)App.RootFrame.Content;
            Console.WriteLine("Orientation: " + page.Orientation);
            foreach (var pair in page.Names)
            {
                var line = pair.Key + ": " + ((UIElement)pair.Value).Visibility;
                if (pair.Value is Panel panel && panel.Background is ImageBrush brush)
                    line += ", background " + ((BitmapImage)brush.ImageSource).UriSource;
                if (pair.Value is Button button)
                    line += button.IsEnabled ? ", enabled" : ", disabled";
                if (pair.Value is WebBrowser browser)
                    line += ", " + browser.Source;
                Console.WriteLine(line);
            }
        }
    }
}
