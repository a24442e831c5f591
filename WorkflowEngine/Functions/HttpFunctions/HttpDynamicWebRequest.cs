/*
 * Loads a web page in a WinForms WebBrowser control and returns its HTML once a keyword appears or
 * a timeout passes. Execute stores the keyword, starts a worker thread running ExecuteThread and
 * pumps its own messages until that thread stops. The worker creates the browser, navigates and
 * polls with DoEvents, so that StatusTextChanged reaches webBrowser_StatusTextChanged. That
 * handler copies the current document text into _htmlResult and sets _complete when the keyword is
 * found. The instance fields carry this state between the three methods.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BraroTro;

namespace WorkflowEngineNS.Functions.HttpFunctions
{
    class HttpDynamicWebRequest: BaseFunction, IWorkflowFunction
    {
        WebBrowser _webBrowser;
        string _stopKeyword;
        string _htmlResult;
        bool _complete = false;

        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "HttpDynamicWebRequest";
            }
        }

        public VarType ReturnType
        {
            get 
            {
                return VarType.String;
            }
        }

        public string[] Overloads
        {
            get 
            {
                return new string[] { "HttpDynamicWebRequest(URL, \"StopKeyword\", TimeoutSeconds)"};
            }
        }

        public string Description
        {
            get
            {
                return "Ladet eine Webseite und wartet so lange, bis ein bestimmtes Schlüsselwort enthalten ist oder die Timeout Zeit abgelaufen ist";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateV0157;
            }
        }

        #endregion

        public HttpDynamicWebRequest()
        {
            SetMinMaxParameterCount(3, 3);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);

            string url = base.GetString(Parameter[0]);
            _stopKeyword = base.GetString(Parameter[1]);
            int timeoutSeconds = base.GetInteger(Parameter[2]);
            
            System.Threading.Thread th = new System.Threading.Thread(ExecuteThread);
            // The WebBrowser control needs a single-threaded apartment. Start passes the whole
            // parameter array, which ExecuteThread parses again.
            th.SetApartmentState(System.Threading.ApartmentState.STA);
            th.Start(Parameter);

            // Processes this thread's window messages while waiting, and returns only after the
            // worker has ended, so _htmlResult is final.
            while (th.ThreadState != System.Threading.ThreadState.Stopped)
            {
                Application.DoEvents();
            }

            // This is the last document text captured, whether or not the keyword was found, or an
            // empty string if no ready-state change arrived in time.
            return _htmlResult;
        }

        public void ExecuteThread(object Parameter)
        {
            try
            {
                object[] par = (object[])Parameter;
                string url = base.GetString(par[0]);
                int timeoutSeconds = base.GetInteger(par[2]);

                _webBrowser = new WebBrowser();
                _webBrowser.StatusTextChanged += new EventHandler(webBrowser_StatusTextChanged);

                _complete = false;
                // Reset before navigating so that text from an earlier call is not returned.
                _htmlResult = string.Empty;

                _webBrowser.Navigate(url);

                
                DateTime startOfRequest = DateTime.Now;
                // Sleep plus DoEvents lets the browser raise its events on this thread. With
                // TimeoutSeconds 10 the loop gives up after roughly 100 rounds of 100 ms.
                while (!_complete)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                    if ((DateTime.Now - startOfRequest).TotalSeconds > timeoutSeconds)
                    {
                        break;
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Error in HttpDynamicWebRequest");
                return;
            }
            finally 
            {
                if (_webBrowser != null)
                {
                    // Unsubscribing with a new delegate works because delegates to the same method
                    // and target compare equal.
                    _webBrowser.StatusTextChanged -= new EventHandler(webBrowser_StatusTextChanged);
                    _webBrowser.Dispose();
                    _webBrowser = null;
                }
            }
        }

        void webBrowser_StatusTextChanged(object sender, EventArgs e)
        {
            // The document text is read only once loading has moved past Uninitialized and
            // Loading; each later status change overwrites _htmlResult with the latest text.
            if (_webBrowser.ReadyState != WebBrowserReadyState.Uninitialized && _webBrowser.ReadyState != WebBrowserReadyState.Loading)
            {
                _htmlResult = _webBrowser.DocumentText;

                if (_htmlResult.ContainsIgnoreCase(_stopKeyword))
                {
                    _webBrowser.Stop();
                    _complete = true;
                }
            }
        }
    }
}
