/*
 * Xunit tests that run the Android head as a separate process through Device.Run and check only
 * what it prints: the activities started, the pages loaded, alerts, browser openings and the final
 * screen line. Each test gives the AppInfo JSON for the server to return (null makes the server
 * answer 404) and the person's actions, one per line.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace ElroRio.Tests
{
    public class AndroidTests
    {
        const string Head = "ElroRioDroid/ElroRioDroid";

        static string LastLine(string printed)
        {
            // Trailing newlines are dropped first so that a final "\n" gives no empty last line;
            // the last line is then the screen line printed after the last input.
            return printed.TrimEnd('\n').Split('\n').Last();
        }

        static string[] Pages(string printed)
        {
            // Substring(6) strips the six-character "page: " prefix, which leaves the URLs in load
            // order.
            return printed.Split('\n').Where(line => line.StartsWith("page: ")).Select(line => line.Substring(6)).ToArray();
        }

        [Theory]
        [InlineData("{}")]
        [InlineData(null)]
        public void LauncherStartsMainActivityWhichShowsTheSiteAndHidesTheSplashOnceLoaded(string appInfo)
        {
            // With no actions, the device shows its first screen and then stops when standard
            // input ends.
            string printed = Device.Run(Head, appInfo, "");

            Assert.StartsWith("activity: MainActivity", printed);
            Assert.Contains("page: https://branedor.com\n", printed);
            Assert.EndsWith("StackLayout hidden", LastLine(printed));
        }

        [Fact]
        public void SplashActivityWaitsTenSecondsThenStartsMainActivity()
        {
            Stopwatch clock = Stopwatch.StartNew();
            string printed = Device.Run(Head, "{}", "", "SplashActivity");

            // The clock covers the whole run, so this only bounds the splash wait from below.
            Assert.True(clock.Elapsed.TotalSeconds >= 10);
            Assert.StartsWith("activity: SplashActivity\nactivity: MainActivity\n", printed);
            Assert.Contains("page: https://branedor.com\n", printed);
        }

        /// <summary>
        /// The third case gives only an iOS minimum, which must not raise an alert on Android.
        /// </summary>
        [Theory]
        [InlineData("{\"minAppVersionAndroid\":\"1.2\"}", true)]
        [InlineData("{\"minAppVersionAndroid\":\"1.0\"}", false)]
        [InlineData("{\"minAppVersionIOs\":\"1.2\"}", false)]
        public void StartAlertsOnlyWhenTheInstalledVersionIsOlderThanTheMinimum(string appInfo, bool alert)
        {
            string printed = Device.Run(Head, appInfo, "");

            Assert.Equal(alert, printed.Contains("alert: Branedor Update |"));
        }

        [Fact]
        public void LinksWithinTheSiteLoadAndOthersOpenTheBrowser()
        {
            string printed = Device.Run(Head, "{}", "tap https://branedor.com/shop\ntap https://example.org/\n");

            Assert.Equal(new[] { "https://branedor.com", "https://branedor.com/shop" }, Pages(printed));
            Assert.Contains("browser: https://example.org/\n", printed);
        }

        [Fact]
        public void BackButtonGoesBackInTheWebViewAndThePageStays()
        {
            string printed = Device.Run(Head, "{}", "tap https://branedor.com/shop\nback\n");

            Assert.Equal(new[] { "https://branedor.com", "https://branedor.com/shop", "https://branedor.com" }, Pages(printed));
            // Back is taken by the web view, so the app stays open and a screen line still ends
            // the output.
            Assert.StartsWith("screen:", LastLine(printed));
        }

        [Fact]
        public void SwipeRightGoesBackAndSwipeLeftForward()
        {
            string printed = Device.Run(Head, "{}", "tap https://branedor.com/shop\nswipe right\nswipe left\n");

            Assert.Equal(new[] { "https://branedor.com", "https://branedor.com/shop", "https://branedor.com", "https://branedor.com/shop" }, Pages(printed));
        }

        [Fact]
        public void RefreshReloadsAndTheLoadHidesTheSplashAgain()
        {
            string printed = Device.Run(Head, "{}", "refresh\n");

            Assert.Equal(new[] { "https://branedor.com", "https://branedor.com" }, Pages(printed));
            Assert.EndsWith("StackLayout hidden", LastLine(printed));
        }
    }
}
