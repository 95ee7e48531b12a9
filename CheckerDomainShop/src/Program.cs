/*
 * Checks whether a shop's web service reports a given main domain, and prints the verdict on one
 * line. Main posts an empty form body to args[0] plus the service path, then waits on allDone.
 * GetRequestStreamCallback writes the body and starts the response, and GetResponseCallback parses
 * the XML reply and compares each matching element with args[1]. Web errors, XML errors, a timeout
 * or bad arguments end in Completion, which prints "message&&base address" and exits. The static
 * fields are shared between Main and the callback threads.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace CheckerDomainShop
{
    class Program
    {
        /// <summary>
        /// This event starts unsignaled, so Main blocks until the timeout expires or a callback
        /// ends the process.
        /// </summary>
        private static ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// The path is appended to the base address in Main and stripped again in Completion, so
        /// the output shows only the base.
        /// </summary>
        private static string pathUrl = "/inshop/caconnect/service.asmx/GetMainDomain";
        /// <summary>
        /// This field is set in Main before the request starts, so the response callback thread can
        /// read it.
        /// </summary>
        private static string mainDomain;
        private static string alias;

        static void Main(string[] args)
        {
            try
            {
                // If fewer than two arguments are given, an IndexOutOfRangeException is thrown
                // here and printed by the catch below.
                mainDomain = args[1];
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(args[0] + pathUrl);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";

                request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), request);
                // Every callback path calls Completion, which ends the process with exit code 0;
                // the wait is bounded by the request's own Timeout value.
                if (!allDone.WaitOne(request.Timeout))
                {
                    Completion("The operation has timed out.", request.RequestUri.AbsoluteUri);
                }
            }
            catch (Exception e)
            {
                Completion(e.Message, alias);
            }
        }

        private static void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {

            HttpWebRequest request = null;

            try
            {
                request = (HttpWebRequest)asynchronousResult.AsyncState;
                Stream postStream = request.EndGetRequestStream(asynchronousResult);

                //insert body
                string postData = "";
                // The body is empty, so zero bytes are written, and the request is still sent as a
                // form POST.
                byte[] byteArray = Encoding.UTF8.GetBytes(postData);


                postStream.Write(byteArray, 0, postData.Length);
                postStream.Close();

                // Start the asynchronous operation to get the response
                request.BeginGetResponse(new AsyncCallback(GetResponseCallback), request);
            }
            catch (Exception e)
            {
                Completion(e.Message, request.RequestUri.AbsoluteUri);
            }
        }


        private static void GetResponseCallback(IAsyncResult asynchronousResult)
        {
            HttpWebRequest request = null;
            try
            {
                string message = "Doména neodpovídá prodejně";
                request = (HttpWebRequest)asynchronousResult.AsyncState;
                // EndGetResponse throws WebException for HTTP error status codes, and those land
                // in the first catch as ProtocolError.
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                Stream streamResponse = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(streamResponse);
                string responseString = streamReader.ReadToEnd();

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(responseString);

                // Matches only <string> elements in the Quaretix.InShop.CAConnect namespace;
                // elements in another namespace are ignored.
                XmlNodeList list = xmlDocument.GetElementsByTagName("string", "Quaretix.InShop.CAConnect");
                for (int i = 0; i < list.Count; i++)
                {
                    // The match is exact and case-sensitive on the inner markup. With no break,
                    // any single match sets OK, and no elements at all leaves the mismatch text.
                    // For example, if args[1] is D and one element holds D, the result is OK, but
                    // an element holding D in a different case is not a match.
                    if (list[i].InnerXml == mainDomain)
                    {
                        message = "OK";
                    }
                }


                streamResponse.Close();
                streamReader.Close();
                response.Close();

                Completion(message, request.RequestUri.AbsoluteUri);
                allDone.Set();

            }
            catch (WebException ex)
            {
                HttpStatus httpStatus = new HttpStatus();
                string message = httpStatus.getMessageByStatus(ex);
                Completion(message, request.RequestUri.AbsoluteUri);
            }
            catch (XmlException ex)
            {
                // A reply body that is malformed or not XML is reported with the parser's own
                // message.
                Completion(ex.Message, request.RequestUri.AbsoluteUri);
            }
        }

        private static void Completion(string message, string url)
        {
            // A null url gives an empty part after the separator. For a base address B, the
            // printed line is "OK&&B" as the request URI normalised it.
            string removeParam = url == null ? "" : url.Replace(pathUrl, "");
            Console.WriteLine(message + "&&" + removeParam);
            // The exit code is 0 for every message, so callers must read the printed text to learn
            // the result.
            Environment.Exit(0);
        }
    }
}
