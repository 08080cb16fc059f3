/*
 * Loads a page in a hidden WebBrowser control and extracts a PNG embedded as a data URI in the
 * element with id "Impressao". Both waits pump messages with Application.DoEvents, because the
 * control only advances while the calling thread's message loop runs.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Presentation.Infra.Registry;

namespace Facilities.classes
{
    public class NotaFiscalDeServicosLoader
    {
        private readonly WebBrowser webBrowser = new WebBrowser
        {
            Visible = false,
            ScriptErrorsSuppressed = true
        };

        public byte[] LoadImage(string url)
        {
            var rs = new RegistryService();
            // The emulation value is written only when none exists for this executable, leaving
            // any existing setting alone.
            var regKey = rs.GetKey(Registry.CurrentUser, "Software/Microsoft/Internet Explorer/Main/FeatureControl/FEATURE_BROWSER_EMULATION");
            if (rs.GetValue(regKey, AppDomain.CurrentDomain.FriendlyName) == null)
                rs.SetValue(regKey, AppDomain.CurrentDomain.FriendlyName, 11001, true);

            webBrowser.Url = new Uri(url);

            while (true)
            {
                if (webBrowser.ReadyState == WebBrowserReadyState.Complete ||
                    webBrowser.ReadyState == WebBrowserReadyState.Interactive)
                {
                    break;
                }

                Thread.Sleep(500);
                Application.DoEvents();
            }

            var agora = DateTime.Now;
            bool encontrou = webBrowser.Document.GetElementById("Impressao") != null;
            

            // Polls every 100 ms for the element, giving up with an exception after 60 seconds.
            while (!encontrou)
            {
                Thread.Sleep(100);
                double diff = (DateTime.Now - agora).TotalSeconds;

                if (diff > 60)
                    throw new Exception("Tempo limite atingido!");

                Application.DoEvents();
                encontrou = webBrowser.Document.GetElementById("Impressao") != null;
            }

            var source = webBrowser.Document.GetElementById("Impressao").GetAttribute("src");
            // The removed prefix includes a trailing space; a src without exactly that prefix is
            // passed whole to the base64 decoder.
            var base64 = source.Replace("data:image/png;base64, ", "");

            return Convert.FromBase64String(base64);
        }
    }

}
