/*
 * Xunit tests for the iOS head, where the first input line answers the tracking prompt.
 */
using Xunit;

namespace ElroRio.Tests
{
    public class iOSTests
    {
        const string Head = "ElroRioiOS/ElroRioiOS";
        const string Script = "script: $('html').addClass('acceptAllCookies')\n";

        [Fact]
        public void StartShowsTopPaddingAndGreenBackgroundAndAlertsWhenOutdated()
        {
            string printed = Device.Run(Head, "{\"minAppVersionIOs\":\"1.2\"}", "deny\n");

            Assert.Contains("alert: Branedor Update", printed);
            Assert.Contains("screen: padding 0,52,0,0; background #FF5DB735;", printed);
        }

        [Fact]
        public void TrackingIsAskedOnceAndAllowedRunsTheCookieScriptOnEachLoad()
        {
            string allowed = Device.Run(Head, "{}", "allow\ntap https://branedor.com/shop\n");
            string denied = Device.Run(Head, "{}", "deny\ntap https://branedor.com/shop\n");

            // Split gives one piece more than there are matches, so 2 pieces means one prompt; the
            // script count subtracts 1 and so expects two loads.
            Assert.Equal(2, allowed.Split("tracking prompt:").Length);
            Assert.Equal(2, allowed.Split(Script).Length - 1);
            Assert.DoesNotContain("script:", denied);
        }
    }
}
