/*
 * State and helpers shared by the wizard and its pages: the language manager, the designer
 * infrastructure, and the selected shop, which starts as None. Text lookups go through getESText,
 * which reads the ExternalShops section under shop + "." + key and falls back to a default;
 * getBaseText fixes the shop part to Base. CheckFileExists answers local paths at once and HTTP(S)
 * URLs later, through a HEAD request whose result reaches the caller's handler.
 */
using System;
using System.Text;
using Quaretix.InShop.Designer.Languages;
using System.Net;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop
{
  public class WizardPageInfrastructure
  {
    private LanguageManager _languageManager;

    private DesignerInfrastructure _designerInfrastructure;

    public WizardPageInfrastructure(LanguageManager LanguageManager, DesignerInfrastructure DesignerInfrastructure)
    {
      this._languageManager = LanguageManager;
      this._designerInfrastructure = DesignerInfrastructure;

      this.ActualExternalShop = ExternalShopNames.None;
    }

    public LanguageManager LanguageManager
    {
      get
      {
        return _languageManager;
      }
    }

    public DesignerInfrastructure DesignerInfrastructure
    {
      get
      {
        return _designerInfrastructure;
      }
    }

    public ExternalShopNames ActualExternalShop { get; set; }

    public String getESText(String shop, String key, String def)
    {
      if (_languageManager != null)
      {
        // Example: getBaseText("caption") asks for "Base.caption" in section ExternalShops. A null
        // or empty answer yields the default, which is String.Empty for the overloads that take
        // none.
        String buffer = _languageManager.GetString("ExternalShops", shop + "." + key);
        if (string.IsNullOrEmpty(buffer)) return def;
        else return buffer;
      }
      else return def;
    }

    public class FileCheckEventArgs : EventArgs
    {
      public String FilePath;
      public Boolean FileExists;
      public Exception Error;
    }

    /// <summary>
    /// Returns true or false for a local path and null for an http or https URL, whose answer
    /// arrives later through the handler. The handler is not called for local paths.
    /// </summary>
    public bool? /*nebo null, když je to url*/ CheckFileExists(String path, EventHandler<FileCheckEventArgs> handler)
    {
      Uri validatedUri;
      if (Uri.TryCreate(path, UriKind.Absolute, out validatedUri) && (validatedUri.Scheme == Uri.UriSchemeHttp || validatedUri.Scheme == Uri.UriSchemeHttps))
      {
        HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(path);
        req.Method = "HEAD";
        RequestState rState = new RequestState();
        rState.Request = req;
        rState.Url = path;
        rState.Handler = handler;
        // The callback runs on a thread-pool thread, so a handler that touches controls has to
        // marshal to the UI thread.
        req.BeginGetResponse(request_getResponse, rState);
        return null;//pouze upozornění, že vyhodnunoceni bude mít nějakou dobu.
      }
      else
      {
        try
        {
          if (File.Exists(path)) return true;
          else return false;
        }
        catch (IOException exp)
        {
          return false;
        }
      }
    }

    private class RequestState
    {
      public String Url;
      public HttpWebRequest Request;
      public EventHandler<FileCheckEventArgs> Handler;
    }

    /// <summary>
    /// Reports to the handler in both outcomes. A 200 or 302 status counts as existing. Any
    /// exception from EndGetResponse, including error statuses that HttpWebRequest raises as
    /// WebException, is reported as not existing, with the exception in Error. The sender is the
    /// response on success and the request on failure.
    /// </summary>
    private void request_getResponse ( IAsyncResult asyncResult )
    {
      if (asyncResult.IsCompleted)
      {
        RequestState rState = asyncResult.AsyncState as RequestState;
        try
        {
          HttpWebResponse response = rState.Request.EndGetResponse(asyncResult) as HttpWebResponse;
          String path = rState.Url;
          Boolean pathExists = response.StatusCode == HttpStatusCode.Found || response.StatusCode == HttpStatusCode.OK;
          if (rState.Handler != null)
          {
            FileCheckEventArgs args = new FileCheckEventArgs();
            args.FilePath = path;
            args.FileExists = pathExists;
            rState.Handler(response, args);
          }
        }
        catch (Exception exp)
        {
          String path = rState.Url;
          Boolean pathExists = false;
          if (rState.Handler != null)
          {
            FileCheckEventArgs args = new FileCheckEventArgs();
            args.FilePath = path;
            args.FileExists = pathExists;
            args.Error = exp;
            rState.Handler(rState.Request, args);
          }
        }
      }
    }

    public String getESText(String shop, String key)
    {
      return getESText(shop, key, String.Empty);
    }

    public String getBaseText(String key, String def)
    {
      return getESText("Base", key, def);
    }

    public String getBaseText(String key)
    {
      return getBaseText(key, String.Empty);
    }
  }
}
