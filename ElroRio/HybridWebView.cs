/*
 * WebView with a bindable Uri string and an EventPageLoaded event, which eventPageLoaded raises
 * with empty arguments; MainPage uses that event to hide its splash.
 */
using System;
using Xamarin.Forms;

namespace ElroRio
{
    public class HybridWebView : WebView
    {
        public event EventHandler EventPageLoaded;

        public HybridWebView()
        {
            Navigated += (sender, e) => eventPageLoaded(e.Url);
        }

        public readonly static BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(string), typeof(HybridWebView), default(string));
        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }     

        public void eventPageLoaded(string data)
        {
            EventPageLoaded(this, new EventArgs());
        }
    }
}
