/*
 * Sets up the application with MainPage as its root page. On start, it fetches a JSON object of
 * app info from the server with a blocking HTTP GET and reads it as a string-to-string dictionary,
 * or none when that fails.
 * The installed version is then compared with the platform's minimum version, after
 * convertVersionNumber turns both into integers, and an outdated install gets an alert. GetRequest
 * builds the request and GetResponse sends it and returns the body; both pass any exception on to
 * the caller.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ElroRio
{
    public partial class App : Application
    {

        /// <summary>
        /// Endpoint whose JSON body must be a flat object of string values, because OnStart reads
        /// it as a dictionary.
        /// </summary>
        static string AppInfoURL = Environment.GetEnvironmentVariable("ELRORIO_APPINFO_URL") ?? "https://branedor.com/api/common/AppInfo";

        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }

        protected async override void OnStart()
        {
            Dictionary<string, string> appInfoDict = null;
            try
            {
                HttpWebRequest AppInfoRequest = GetRequest(new Uri(AppInfoURL), "GET", "application/json; charset=utf-8");
                string responseString = GetResponse(AppInfoRequest, null);

                appInfoDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseString);
            }
            catch (Exception)
            {
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // Each condition guards the next one, so a missing dictionary, a missing key or an
                // empty installed version skips the alert instead of throwing.
                if (appInfoDict != null && appInfoDict.ContainsKey("minAppVersionAndroid")
                    && !String.IsNullOrEmpty(AppInfo.VersionString)
                    && convertVersionNumber(AppInfo.VersionString) < convertVersionNumber(appInfoDict["minAppVersionAndroid"]))
                {
                    await MainPage.DisplayAlert("Branedor Update", "Diese Branedor-App-Version ist abgelaufen. Bitte besuche den App-Store und aktualisiere Branedor", "OK");
                }
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                // Pushes the page content down 52 units on iOS so the green background shows above
                // the web view.
                MainPage.Padding = new Thickness(0, 52, 0, 0);
                MainPage.BackgroundColor = Color.FromHex("#5db735");
                if (appInfoDict != null && appInfoDict.ContainsKey("minAppVersionIOs")
                    && !String.IsNullOrEmpty(AppInfo.VersionString)
                    && convertVersionNumber(AppInfo.VersionString) < convertVersionNumber(appInfoDict["minAppVersionIOs"]))
                {
                    await MainPage.DisplayAlert("Branedor Update", "Diese Branedor-App-Version ist abgelaufen. Bitte besuche den App-Store und aktualisiere Branedor", "OK");
                }
            }
        }

        /// <summary>
        /// Turns a dotted version into a comparable integer by padding every part to two digits and
        /// joining them. For example, "1.2.3" becomes "010203" and then 10203, and "1.10" (110)
        /// ranks above "1.9" (109). A part of three or more digits is kept as it is, and a string
        /// that is not a valid Int32 yields 0.
        /// </summary>
        private int convertVersionNumber(string VersionNumber)
        {
            string convertedString = "";
            int convertedInt = 0;
            foreach (string str in VersionNumber.Trim().Split('.'))
            {
                convertedString += str.PadLeft(2, '0');
            }
            Int32.TryParse(convertedString, out convertedInt);
            return convertedInt;
        }

        private HttpWebRequest GetRequest(Uri host, string requestMethod, string ContentType)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(host);
                webRequest.Method = requestMethod;
                webRequest.ContentType = ContentType;
                return webRequest;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes data to the request body only when it is not null. It then returns the whole
        /// response body as text for a 200 status, and null for any other status that does not
        /// throw.
        /// </summary>
        private string GetResponse(HttpWebRequest request, byte[] data)
        {
            try
            {
                if (data != null)
                {
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Close();
                    }
                }

                string jsonResponse = null;
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream resStream = response.GetResponseStream();
                        StreamReader reader = new StreamReader(resStream);
                        jsonResponse = reader.ReadToEnd();
                        reader.Close();
                        resStream.Close();
                    }
                }
                return jsonResponse;
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
