using System.Diagnostics;
using System.Linq;
using Xunit;

namespace ElroRio.Tests
{
    public class AndroidTests
    {
        const string Head = "002_ElroRioDroid/ElroRioDroid";

        static string LastScreen(string printed)
        {
            return printed.Split('\n').Last(line => line.StartsWith("screen:"));
        }

        [Fact]
        public void LauncherStartsMainActivityWhichShowsTheSiteAndHidesTheSplashOnceLoaded()
        {
            string printed = Device.Run(Head, "{}", "");

            Assert.StartsWith("activity: MainActivity", printed);
            Assert.Contains("page: https://branedor.com\n", printed);
            Assert.Contains("StackLayout hidden", LastScreen(printed));
        }

        [Fact]
        public void SplashActivityWaitsTenSecondsThenStartsMainActivity()
        {
            Stopwatch clock = Stopwatch.StartNew();
            string printed = Device.Run(Head, "{}", "", "SplashActivity");

            Assert.True(clock.Elapsed.TotalSeconds >= 10);
            Assert.StartsWith("activity: SplashActivity\nactivity: MainActivity\n", printed);
            Assert.Contains("page: https://branedor.com\n", printed);
        }
    }
}
