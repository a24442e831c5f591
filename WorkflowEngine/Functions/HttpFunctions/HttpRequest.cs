/*
 * Workflow function that sends a synchronous HTTP request through the MSXML XMLHTTPRequest object
 * and returns the response text. Its arguments are the URL, the body and the content type,
 * optionally followed by credentials, an HTTP method and a flag that prepends the response
 * headers. The content type can also be given as the shorthand "html" or "xml". Exceptions are not
 * thrown: each one is turned into an XML string with Error and StackTrace elements, so callers
 * must inspect the returned text.
 */
using MSXML;
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.HttpFunctions
{
    public class HttpRequest : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Aufruf eines Webdienstes mittels HttpRequest. Der Rückgabewert ist ein HTML oder XML String."; }
        }

        public string FunctionName
        {
            get { return "HttpRequest"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "HttpRequest(URL, Body, \"ContentType\")", 
                                      "HttpRequest(URL, Body, \"ContentType\", Username, Password)",
                                      "HttpRequest(URL, Body, \"ContentType\", Username, Password, \"POST,PUT,GET,DELETE\")",
                                      "HttpRequest(URL, Body, \"ContentType\", Username, Password, \"POST,PUT,GET,DELETE\", MitHeader[true/false])"};
            }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }
        public DateTime ValidDate
        {
            get { return dateDefault; }
        }
        public HttpRequest()
        {
            // Argument counts of 3, 5, 6 and 7 are accepted; 4 is not, because username and
            // password come as a pair.
            AddPossibleParameterCount(3);
            AddPossibleParameterCount(5);
            AddPossibleParameterCount(6);
            AddPossibleParameterCount(7);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string url = GetString(Parameter[0]);
            string strBody = GetString(Parameter[1]);
            string contentType = GetString(Parameter[2]);
            string username = string.Empty;
            string password = string.Empty;
            // Credentials are read only when at least five arguments are given; otherwise empty
            // strings are passed to open.
            if (Parameter.Length > 4)
            {
                username = GetString(Parameter[3]);
                password = GetString(Parameter[4]);
            }
            string strMethod = string.Empty;
            if (Parameter.Length > 5)
            {
                strMethod = Parameter[5].ToString().ToUpper().Trim();
            }
            // A missing or blank method defaults to POST; because the value is uppercased and
            // trimmed, " get " becomes "GET".
            if (strMethod == string.Empty) strMethod = "POST";
            bool blnGetHeader = false;
            if (Parameter.Length > 6)
            {
                blnGetHeader = GetBoolean(Parameter[6]);
            }
            string strOutput = string.Empty;
            try
            {
                XMLHTTPRequest xmlHttp = new XMLHTTPRequest();
                // The third argument, false, makes open synchronous, so send blocks until the
                // response arrives.
                xmlHttp.open(strMethod, url, false, username, password);
                string strContentType;
                // For example, "XML" maps to "text/xml", while "application/json" is sent
                // unchanged.
                switch (contentType.ToLower())
                {
                    case "html": strContentType = "text/html"; break;
                    case "xml": strContentType = "text/xml"; break;
                    default: strContentType = contentType; break;
                }
                xmlHttp.setRequestHeader("Content-Type", strContentType);
                xmlHttp.send(strBody);

                string strHeader = string.Empty;
                // If reading the headers fails, the error is swallowed, so the body is still
                // returned and the header part is empty.
                try
                {
                    strHeader = xmlHttp.getAllResponseHeaders();
                }
                catch
                {
                }

                strOutput = xmlHttp.responseText;

                // This test uses the content type as given, so both "xml" and "application/xml"
                // trigger the cleaning of invalid XML characters, while "text/html" does not.
                if (BraroTro.Extensions.ContainsIgnoreCase(contentType, "xml")) strOutput = BraroTro.Utility.XmlRemoveInvalidCharacters(strOutput);
                if (blnGetHeader)
                {
                    // The headers come first in square brackets, then a CRLF, then the body, for
                    // example "[Content-Type: text/xml]\r\n<root/>".
                    strOutput = string.Format("[{0}]\r\n{1}", strHeader, strOutput);
                }

            }
            catch (Exception ex)
            {
                //in case of an error
                strOutput = string.Format("<Root><Error>{0}</Error><StackTrace>{1}</StackTrace></Root>", ex.Message, ex.StackTrace);
            }
            return strOutput;
        }
    }
}
