/*
 * Stand-in for the device's screen and its web view: prints what the page shows, takes the
 * person's actions from standard input, and loads web pages without fetching them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform
{
    public static class Screen
    {
        static readonly Queue<Action> work = new Queue<Action>();
        static ContentPage page;
        static WebViewStandIn web;

        // Work for the main thread runs after the current action, in order.
        public static void Post(Action action)
        {
            work.Enqueue(action);
        }

        public static void Show(Application application)
        {
            page = (ContentPage)application.MainPage;
            ((IVisualElementController)page).IsPlatformEnabled = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(page, Page.AlertSignalName, (sender, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + " | " + alert.Message + " | " + alert.Cancel);
                // Every alert is answered at once with false, the cancel choice, where a device
                // waits for the person to choose.
                alert.SetResult(false);
            });
            Attach(page);
            application.SendStart();
        }

        static void Attach(Element element)
        {
            if (element is WebView view)
            {
                web = new WebViewStandIn(view);
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                Attach(child);
            }
        }

        public static void Run()
        {
            string line = "";
            do
            {
                string[] words = line.Trim().Split(' ');
                switch (words[0])
                {
                    case "tap":
                        web.LoadUrl(words[1]);
                        break;
                    case "back":
                        page.SendBackButtonPressed();
                        break;
                    case "swipe":
                        SwipeDirection direction = Enum.Parse<SwipeDirection>(words[1], true);
                        foreach (SwipeGestureRecognizer swipe in web.View.GestureRecognizers.OfType<SwipeGestureRecognizer>())
                        {
                            swipe.SendSwiped(web.View, direction);
                        }
                        break;
                    case "refresh":
                        if (web.View.Parent is RefreshView refreshView)
                        {
                            refreshView.IsRefreshing = true;
                        }
                        break;
                }
                while (work.Count > 0)
                {
                    work.Dequeue()();
                }
                Thickness padding = page.Padding;
                IEnumerable<View> views = page.Content is Layout<View> layout ? layout.Children : new[] { page.Content };
                Console.WriteLine($"screen: padding {padding.Left},{padding.Top},{padding.Right},{padding.Bottom}; background "
                    + (page.BackgroundColor.IsDefault ? "none" : page.BackgroundColor.ToHex()) + "; "
                    + string.Join("; ", views.Select(v => v.GetType().Name + (v.IsVisible ? " visible" : " hidden"))));
            }
            while ((line = Console.ReadLine()) != null);
        }
    }

    // Keeps the web view's history; a load is posted, sends Navigating and, unless cancelled,
    // prints the page and sends Navigated.
    class WebViewStandIn : IWebViewDelegate
    {
        readonly List<string> history = new List<string>();
        int current = -1;

        public WebViewStandIn(WebView view)
        {
            View = view;
            IWebViewController controller = view;
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                {
                    view.Source?.Load(this);
                }
            };
            controller.GoBackRequested += (sender, e) => Go(current - 1, WebNavigationEvent.Back);
            controller.GoForwardRequested += (sender, e) => Go(current + 1, WebNavigationEvent.Forward);
            controller.ReloadRequested += (sender, e) => Go(current, WebNavigationEvent.Refresh);
            controller.EvaluateJavaScriptRequested += script =>
            {
                // Xamarin.Forms wraps the script in eval('...'); this prints the script itself.
                Console.WriteLine("script: " + script.Split("eval('")[1].Split("'))}")[0].Replace("\\'", "'"));
                // Scripts are printed, not run, and every call gets the string "null" back, unlike
                // a device web view, which evaluates them.
                return Task.FromResult("null");
            };
            view.Source?.Load(this);
        }

        public WebView View { get; }

        /// <summary>
        /// No page is fetched; a load only records history and raises Navigating and Navigated,
        /// which a device web view does around a real load.
        /// </summary>
        public void LoadUrl(string url)
        {
            Screen.Post(() =>
            {
                if (Navigating(url, WebNavigationEvent.NewPage))
                {
                    history.RemoveRange(current + 1, history.Count - current - 1);
                    history.Add(url);
                    Loaded(history.Count - 1, WebNavigationEvent.NewPage);
                }
            });
        }

        public void LoadHtml(string html, string baseUrl)
        {
            // Only baseUrl is loaded and the html is dropped, while a device web view renders the
            // given HTML.
            LoadUrl(baseUrl);
        }

        void Go(int index, WebNavigationEvent navigationEvent)
        {
            Screen.Post(() =>
            {
                if (index >= 0 && index < history.Count && Navigating(history[index], navigationEvent))
                {
                    Loaded(index, navigationEvent);
                }
            });
        }

        bool Navigating(string url, WebNavigationEvent navigationEvent)
        {
            var args = new WebNavigatingEventArgs(navigationEvent, new UrlWebViewSource { Url = url }, url);
            ((IWebViewController)View).SendNavigating(args);
            return !args.Cancel;
        }

        void Loaded(int index, WebNavigationEvent navigationEvent)
        {
            IWebViewController controller = View;
            current = index;
            controller.CanGoBack = current > 0;
            controller.CanGoForward = current < history.Count - 1;
            Console.WriteLine("page: " + history[current]);
            controller.SendNavigated(new WebNavigatedEventArgs(navigationEvent, new UrlWebViewSource { Url = history[current] }, history[current], WebNavigationResult.Success));
        }
    }
}
