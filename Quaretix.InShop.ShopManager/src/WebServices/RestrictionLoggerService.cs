using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.ShopManager.WebServices
{
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.4084.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "RestrictionLoggerServiceSoap", Namespace = "http://tempuri.org/")]
	public class RestrictionLoggerService : SoapHttpClientProtocol
	{
		private SendOrPostCallback WriteToLogOperationCompleted;
		private bool useDefaultCredentialsSetExplicitly;

		public RestrictionLoggerService()
		{
			Url = Quaretix.InShop.ShopManager.Properties.Settings.Default.ShopManager_WebServices_RestrictionLoggerService;
			if (IsLocalFileSystemWebService(Url))
			{
				UseDefaultCredentials = true;
				useDefaultCredentialsSetExplicitly = false;
			}
			else
			{
				useDefaultCredentialsSetExplicitly = true;
			}
		}

		public new string Url
		{
			get
			{
				return base.Url;
			}
			set
			{
				if (IsLocalFileSystemWebService(base.Url) && !useDefaultCredentialsSetExplicitly && !IsLocalFileSystemWebService(value))
				{
					base.UseDefaultCredentials = false;
				}
				base.Url = value;
			}
		}

		public new bool UseDefaultCredentials
		{
			get
			{
				return base.UseDefaultCredentials;
			}
			set
			{
				base.UseDefaultCredentials = value;
				useDefaultCredentialsSetExplicitly = true;
			}
		}

		public event WriteToLogCompletedEventHandler WriteToLogCompleted;

		[SoapDocumentMethod("http://tempuri.org/WriteToLog", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void WriteToLog(string Message)
		{
			Invoke("WriteToLog", new object[] { Message });
		}

		public void WriteToLogAsync(string Message)
		{
			WriteToLogAsync(Message, null);
		}

		public void WriteToLogAsync(string Message, object userState)
		{
			if (WriteToLogOperationCompleted == null)
			{
				WriteToLogOperationCompleted = new SendOrPostCallback(OnWriteToLogOperationCompleted);
			}
			InvokeAsync("WriteToLog", new object[] { Message }, WriteToLogOperationCompleted, userState);
		}

		private void OnWriteToLogOperationCompleted(object arg)
		{
			if (WriteToLogCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				WriteToLogCompleted(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		public new void CancelAsync(object userState)
		{
			base.CancelAsync(userState);
		}

		private bool IsLocalFileSystemWebService(string url)
		{
			if (url == null || url == string.Empty)
			{
				return false;
			}
			Uri wsUri = new Uri(url);
			if (wsUri.Port >= 1024 && string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return true;
			}
			return false;
		}
	}
}
