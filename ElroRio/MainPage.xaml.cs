/*
 * Hosts the site in the HybridWebView, starting at the https address of baseUrl, and covers it
 * with a splash layout until the web view reports a loaded page. Navigation to any address whose
 * host does not end in baseUrl is cancelled and handed to the device's browser. After each load on
 * iOS, it checks tracking permission through a platform service and, once permission is granted,
 * marks the page to accept all cookies. Back button, swipe and refresh handlers move through the
 * web view's history or reload it.
 */
using ElroRio.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroRio
{
    public partial class MainPage : ContentPage
    {
        private readonly string baseUrl = "branedor.com";
        private readonly string baseProt = "https://";
        public string pageMargin = "0";

        /// <summary>
        /// Static, so this flag is shared by every MainPage instance; DisableScrollE flips it.
        /// </summary>
        static bool enableScroll = true;

        public MainPage()
        {
            InitializeComponent();

            webView.Source = baseProt + baseUrl;
            splashView.IsVisible = true;
        }   

        /// <summary>
        /// Reloads the page, ends the pull-to-refresh animation and shows the splash again until
        /// onPageLoaded hides it.
        /// </summary>
        async void OnRefreshing(object sender, System.EventArgs e)
        {
            RefreshView refreshView = sender as RefreshView;
            webView.Reload();
            refreshView.IsRefreshing = false;
            // display lock screen with logo till webview is loaded.
            Device.BeginInvokeOnMainThread(() =>
            {
                splashView.IsVisible = true;
            });
        }

        void onPageLoading(object sender, WebNavigatingEventArgs e)
        {
            if (new System.Uri(e.Url).Host.EndsWith(this.baseUrl))
            {
                System.Console.WriteLine(webView.Source.ToString());
            }
            else
            {
                // open external urls in device's browser
                Launcher.OpenAsync(new System.Uri(e.Url));
                e.Cancel = true;
            }
        }

        async void onPageLoaded(object sender, System.EventArgs e)
        {
            //for Android & Ios => dismisses splash
            //for Ios => request tracking
            Device.BeginInvokeOnMainThread(async () => { 
                if (splashView.IsVisible)
                {
                    splashView.IsVisible = false;
                }
            });

            //ios tracking handling
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Resolves the platform implementation registered with DependencyService;
                // GlobalInstance returns one shared instance.
                IAppTrackingTransparencyService appTrackingTransparencyService = Xamarin.Forms.DependencyService.Get<IAppTrackingTransparencyService>(DependencyFetchTarget.GlobalInstance);

                PermissionStatus status = await appTrackingTransparencyService.CheckStatusAsync();

                // Asks the user only when permission is not yet granted. The answer arrives
                // through the callback, while a status that is already granted goes straight to
                // HandleTracking.
                if (status != PermissionStatus.Granted)
                {
                    appTrackingTransparencyService.Request((PermissionStatus newStatus) =>
                    {
                        this.HandleTracking(newStatus);
                    });
                }
                else
               {
                    this.HandleTracking(status);
                }
            }
     }

     private void HandleTracking(PermissionStatus status)
        {
            if (status == PermissionStatus.Granted)
            {                
                // Runs jQuery in the loaded page to add the acceptAllCookies class to the html
                // element.
                webView.EvaluateJavaScriptAsync("$('html').addClass('acceptAllCookies')");
            }
        }

        private void OnWebViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
            {
                System.Console.WriteLine(webView.Source.ToString());
            }
        }
        

        // android back press handling
        protected override bool OnBackButtonPressed()
        {
            bool canGoBack = webView.CanGoBack;
            webView.GoBack();
            base.OnBackButtonPressed();

            // Returning true marks the press as handled, so the page stays open after going back
            // in history; with no history, false lets the press close it.
            return canGoBack;
        }

        protected override void OnAppearing()
        {
        }

        void GoBackButtonE(System.Object sender, System.EventArgs e)
        {
            webView.GoBack();
        }

        void DisableScrollE(System.Object sender, System.EventArgs e)
        {
            enableScroll = !enableScroll;
        }

        private void OnSwiped(System.Object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    webView.GoBack();
                    break;
                case SwipeDirection.Left:
                    webView.GoForward();
                    break;
                case SwipeDirection.Up:
                case SwipeDirection.Down:
                    break;
            }
        }
    }
}
