/*
 * Tests of the library code beneath the page: the Logger's level filter and output format,
 * performance timing lines, the campaign-address check, and WebBrowserHelper's history. Console
 * output is captured through Phone.Capture, which also starts the shared app on first use, and its
 * line breaks are turned into "|" so a whole log fits one expected string. Logger.Level is static,
 * so tests that change it set it back to Debug inside the capture. The helper tests drain every
 * navigation they queue so that none is left on the shared dispatcher for a later test.
 */
using System;
using System.Text.RegularExpressions;
using FenviZa.Core;
using Microsoft.Phone.Controls;
using Norlight.Core;
using Norlight.WindowsPhone;
using PhoneHost;
using Xunit;

namespace NorwayLights.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Levels are not a plain threshold: Info passes Info, Performance and Error, while Error
        /// passes only Error and Performance only Performance.
        /// </summary>
        [Theory]
        [InlineData(LoggerLevel.Debug, "Debug: d|Info: i|Performance: p|Error: e|")]
        [InlineData(LoggerLevel.Info, "Info: i|Performance: p|Error: e|")]
        [InlineData(LoggerLevel.Error, "Error: e|")]
        [InlineData(LoggerLevel.Performance, "Performance: p|")]
        [InlineData(LoggerLevel.None, "")]
        public void LoggerLevelPassesWhatEachMethodLists(LoggerLevel level, string expected)
        {
            var output = Phone.Capture(() =>
            {
                Logger.Level = level;
                Logger.Debug("d");
                Logger.Info("i");
                Logger.Performance("p");
                Logger.Error("e");
                // Restored inside the capture, so the level never leaks into other tests.
                Logger.Level = LoggerLevel.Debug;
            });
            Assert.Equal(expected, output.Replace(Environment.NewLine, "|"));
        }

        [Fact]
        public void LogAlwaysWritesAndExceptionsWriteTheirMessage()
        {
            var output = Phone.Capture(() =>
            {
                // An exception argument is logged by its message, "lost".
                Logger.Debug(new Exception("lost"));
                // Text and exception join as "Loading: refused".
                Logger.Error("Loading", new Exception("refused"));
                Logger.Debug("{0} of {1}", 1, 2);
                Logger.Level = LoggerLevel.None;
                // Log writes at the given level even when Level is None.
                Logger.Log(LoggerLevel.Info, "always");
                Logger.Level = LoggerLevel.Debug;
            });
            Assert.Equal("Debug: lost|Error: Loading: refused|Debug: 1 of 2|Info: always|", output.Replace(Environment.NewLine, "|"));
        }

        [Fact]
        public void PerformanceLinesAreIndentedByNestingAndEndWithTheTime()
        {
            var output = Phone.Capture(() =>
            {
                var outer = LogPerformance.PerfomanceStart("outer");
                LogPerformance.PerformanceEnd(LogPerformance.PerfomanceStart("inner"), "extra");
                LogPerformance.PerformanceEnd(outer);
            });
            // Each start indents by nesting depth, two spaces per level: outer at 2, inner at 4.
            // Each end prints one level shallower with its elapsed milliseconds: inner at 2 with
            // "extra", outer at 0 with an empty extra, leaving a trailing space.
            Assert.Matches(@"^Performance:   outer\|Performance:     inner\|Performance:   \[\d+ms\]: inner extra\|Performance: \[\d+ms\]: outer \|$",
                           output.Replace(Environment.NewLine, "|"));
        }

        /// <summary>
        /// The data show that https is accepted, case is ignored, the tourism-board host counts
        /// only under its aurora path, and a campaign name that appears only in the path does not
        /// count.
        /// </summary>
        [Theory]
        [InlineData("https://www.aurora-campaign.example/lights", true)]
        [InlineData("http://Campaign.Tourism-Board.example/Aurora/north", true)]
        [InlineData("http://campaign.tourism-board.example/summer", false)]
        [InlineData("http://other.example/aurora-campaign.example", false)]
        public void CampaignUrlsAreInternal(string url, bool isInternal)
        {
            Assert.Equal(isInternal, NorlightService.IsInternalUrl(url));
        }

        [Fact]
        public void HelperMovesTheBrowserThroughItsHistoryWithoutNewEntries()
        {
            Phone.Ready();
            var browser = new WebBrowser();
            var helper = new WebBrowserHelper(browser);
            // The helper learns of each arrival only through this hook, as the page does.
            browser.Navigated += (sender, e) => helper.Navigated(e.Uri);
            browser.Navigate(new Uri("http://a.example/"));
            browser.Navigate(new Uri("http://b.example/"));
            // Runs both queued navigations, in order, so a then b are recorded.
            Program.RunQueued();

            helper.GoBack();
            // GoBack queues a navigation on the browser; only this run loads a.
            Program.RunQueued();
            Assert.Equal(new Uri("http://a.example/"), browser.Source);
            Assert.True(helper.CanGoForward);
            helper.Refresh();
            Program.RunQueued();
            // A Refresh keeps the forward entry to b.
            Assert.True(helper.CanGoForward);
            helper.GoForward();
            Program.RunQueued();
            Assert.Equal(new Uri("http://b.example/"), browser.Source);
            Assert.True(helper.CanGoBack);
            Assert.False(helper.CanGoForward);
        }

        /// <summary>
        /// History after each call: a,b,c; back to b; the reported arrival at b adds nothing; back
        /// to a; arrival at a adds nothing; d replaces the forward entries b and c, giving a,d;
        /// back to a with d ahead.
        /// </summary>
        [Fact]
        public void NewPageDropsTheForwardEntriesAndClearHistoryEmptiesIt()
        {
            var helper = new WebBrowserHelper(new WebBrowser());
            helper.Navigated(new Uri("http://a.example/"));
            helper.Navigated(new Uri("http://b.example/"));
            helper.Navigated(new Uri("http://c.example/"));
            helper.GoBack();
            helper.Navigated(new Uri("http://b.example/"));
            helper.GoBack();
            helper.Navigated(new Uri("http://a.example/"));
            helper.Navigated(new Uri("http://d.example/"));
            helper.GoBack();
            Assert.Equal(new Uri("http://a.example/"), helper.Uri);
            Assert.True(helper.CanGoForward);

            helper.ClearHistory();
            Assert.False(helper.CanGoBack);
            Assert.False(helper.CanGoForward);
            // The GoBack calls queued navigations on the shared dispatcher, so they are run here
            // with the page proxy rather than left for a later test.
            Phone.Ready();
            Program.RunQueued();
        }
    }
}
