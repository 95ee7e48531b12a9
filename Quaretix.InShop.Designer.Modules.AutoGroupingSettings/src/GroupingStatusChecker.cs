/*
 * Logs into the exchange SOAP service with the shop's stored credentials, then asks it
 * asynchronously for the auto-grouping status and reports the outcome through an event. StartCheck
 * keeps one client across checks, blocks on the login, and copies the login response's session
 * cookie into the headers of the status request. The completion callback turns the result or any
 * exception into GroupingStatusEventArgs for subscribers.
 */
using System;
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
    public class GroupingStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the call failed, did not complete, or returned another type.
        /// </summary>
        public AutoGroupingStatus Status;
        /// <summary>
        /// Empty after a successful call, the exception message if ending the call threw, and null
        /// when the result was not completed.
        /// </summary>
        public string Error;
    }

    internal class GroupingStatusChecker
    {
        /// <summary>
        /// Created on the first StartCheck only, so the binding and endpoint built on later calls
        /// are not used.
        /// </summary>
        private ExchangeLoginSoapClient client;

        public event EventHandler<GroupingStatusEventArgs> OnStatusFinished;

        internal bool StartCheck()
        {

            string user = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
            string pass = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;


            string url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("exchange.asmx");
            System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(url);
            System.ServiceModel.BasicHttpBinding binding = new System.ServiceModel.BasicHttpBinding();
            if (InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled) binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            binding.AllowCookies = true;
            if (client == null) client = new ExchangeLoginSoapClient(binding, endpoint);

            // The scope sets OperationContext.Current, so the login reply headers can be read and
            // the cookie attached to the next call made inside it.
            using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(client.InnerChannel))
            {

                // Result blocks the calling thread until the login answers.
                bool loginSuccess = client.SimpleLogin(user, pass, "0").Result;
                if (loginSuccess)
                {

                    // ziskame set-cookie:
                    System.ServiceModel.Channels.HttpResponseMessageProperty msgProperty =
                        (System.ServiceModel.Channels.HttpResponseMessageProperty)System.ServiceModel.OperationContext.Current.IncomingMessageProperties[System.ServiceModel.Channels.HttpResponseMessageProperty.Name];
                    // The status request must carry this cookie to be treated as logged in.
                    string setCookie = msgProperty.Headers["Set-Cookie"];

                    // a nastavime jej do hlavicky dotazu:
                    System.ServiceModel.Channels.HttpRequestMessageProperty cHeader = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    cHeader.Headers.Add(System.Net.HttpRequestHeader.Cookie, setCookie);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties.Add(System.ServiceModel.Channels.HttpRequestMessageProperty.Name, cHeader);

                    // Returns at once, and client_finished runs when the call ends, possibly on
                    // another thread.
                    client.BeginGetAutoGroupingStatus(client_finished, null);
                    return true;
                }
            }
            // A rejected login raises no event.
            return false;
        }

        private void client_finished(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                object rawResult = null;
                string error = string.Empty;
                try
                {
                    rawResult = client.EndGetAutoGroupingStatus(result);
                }
                catch (Exception exc)
                {
                    error = exc.Message;
                }

                if (OnStatusFinished != null)
                {
                    GroupingStatusEventArgs args = new GroupingStatusEventArgs();
                    args.Status = rawResult as AutoGroupingStatus;
                    args.Error = error;

                    OnStatusFinished(this, args);
                }
            }
            else
            {
                if (OnStatusFinished != null)
                {
                    GroupingStatusEventArgs args = new GroupingStatusEventArgs();

                    OnStatusFinished(this, args);
                }
            }
        }
    }
}
