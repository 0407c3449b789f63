/*
 * Fetches story lists and resolves MP3 addresses over HTTP without blocking the caller. GetStories
 * checks its arguments and routes by id prefix: prefixed ids map to fixed podcast feed addresses,
 * and other ids become a query-service URL. Each path starts BeginGetResponse with a
 * WebRequestReturnResult that pairs the request with the caller's callback. The matching
 * completion handler reads the body, fills a factory-created list through a factory-created
 * adapter, and posts Notify to the dispatcher. ResolveMp3UrlFromM3u follows the same pattern but
 * scans the downloaded playlist text for a URL line.
 */
using System;
using System.Net;
using Dordaren.Npr.Common;
using System.IO;
using Dordaren.Npr.Common.DomainModel;
using System.Windows;
using Dordaren.Npr.Common.Repositories;

namespace Dordaren.Npr.DataAccess
{
  public class StoryRepository : IStoryRepository
  {
    /// <summary>
    /// Supplies every adapter and result object the handlers create; set once in the constructor
    /// and never replaced.
    /// </summary>
    private IObjectFactory m_ObjectFactoryInstance;

    /// <summary>
    /// A null factory is rejected here so the later Create calls in the completion handlers cannot
    /// fail on it.
    /// </summary>
    public StoryRepository(IObjectFactory factory)
    {
      if (factory == null)
      {
        throw new ArgumentNullException("factory",
          "factory is null.");
      }

      this.m_ObjectFactoryInstance = factory;
    }

    private IObjectFactory ObjectFactoryInstance
    {
      get { return m_ObjectFactoryInstance; }
    }

    /// <summary>
    /// Ids starting with "RSS_FEED." pick a built-in podcast feed. All other ids are sent to the
    /// query service.
    /// </summary>
    public void GetStories(ReturnResult<IStoryList> action, string id)
    {
      // The id is checked before the action, so a call with both arguments invalid reports the id.
      if (string.IsNullOrEmpty(id))
      {
        throw new ArgumentException("id is null or empty.", "id");
      }
      if (action == null)
      {
        throw new ArgumentNullException("action", "action is null.");
      }

      // For example, "RSS_FEED.CAR_TALK" takes the feed path and "1001" takes the query path. The
      // prefix match is exact and case-sensitive.
      if (id.StartsWith("RSS_FEED."))
      {
        GetStoriesForRssFeed(action, id);
      }
      else
      {
        GetStoriesForProgram(action, id);
      }
    }

    /// <summary>
    /// Maps the id to a fixed feed address and starts the download; the result arrives later in
    /// ProcessStoriesFromRssFeedResult.
    /// </summary>
    private void GetStoriesForRssFeed(ReturnResult<IStoryList> action, string id)
    {
      string query;

      if (id == "RSS_FEED.NPR_HOURLY_NEWS")
      {
        query = "http://www.npr.org/rss/podcast.php?id=500005";
      }
      else if (id == "RSS_FEED.ITS_ALL_POLITICS")
      {
        query = "http://www.npr.org/rss/podcast.php?id=510068";
      }
      else if (id == "RSS_FEED.CAR_TALK")
      {
        query = "http://www.npr.org/rss/podcast.php?id=510208";
      }
      else
      {
        // Only the three ids above are known. Any other id with the prefix throws here on the
        // caller's thread.
        throw new InvalidOperationException(string.Format("Unknown rss feed id '{0}'.", id));
      }

      HttpWebRequest request = WebRequest.Create(query) as HttpWebRequest;

      // The callback runs on a background thread, so the results are marshalled back through the
      // dispatcher.
      request.BeginGetResponse(new AsyncCallback(ProcessStoriesFromRssFeedResult),
        new WebRequestReturnResult<IStoryList>(request, action));
    }

    /// <summary>
    /// Completion handler for the feed download; it runs the RSS adapter rather than the story
    /// adapter used for query results.
    /// </summary>
    private void ProcessStoriesFromRssFeedResult(IAsyncResult asyncResult)
    {
      WebRequestReturnResult<IStoryList> action = asyncResult.AsyncState as WebRequestReturnResult<IStoryList>;

      // This check sits outside the try, so a wrong state type throws on the callback thread
      // rather than notifying the caller.
      if (action == null)
      {
        throw new InvalidOperationException("User state was the wrong type.");
      }

      try
      {
        // EndGetResponse is inside the try, so HTTP and connection errors end up in the catch
        // below.
        WebResponse response = action.Request.EndGetResponse(asyncResult);
        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
        {
          string queryResult = sr.ReadToEnd();

          // A fresh adapter and list are created for each response; the adapter fills returnValue
          // in place before it is handed on.
          IRssFeedXmlAdapter adapter = ObjectFactoryInstance.Create<IRssFeedXmlAdapter>();

          IStoryList returnValue = ObjectFactoryInstance.Create<IStoryList>();

          adapter.Adapt(queryResult, returnValue);

          // Notify must run on the UI thread because callers update bound UI objects.
          Deployment.Current.
            Dispatcher.BeginInvoke(
            delegate() { action.ReturnResult.Notify(returnValue); });
        }
      }
      catch (Exception)
      {
        // Any download or parse failure reaches the caller as a null list.
        Deployment.Current.
          Dispatcher.BeginInvoke(
          delegate() { action.ReturnResult.Notify(null); });
      }
    }

    private void GetStoriesForProgram(ReturnResult<IStoryList> action, string id)
    {
      // The id is inserted as-is as the id parameter, so id 1001 produces
      // "...query?id=1001&apiKey=...".
      string query = string.Format(
        "http://api.npr.org/query?id={0}&apiKey=YOUR_API_KEY", 
        id);

      HttpWebRequest request = WebRequest.Create(query) as HttpWebRequest;

      request.BeginGetResponse(new AsyncCallback(ProcessStoriesFromQueryResult), 
        new WebRequestReturnResult<IStoryList>(request, action));
    }

    /// <summary>
    /// Same flow as the feed handler, but it parses the body with the story adapter.
    /// </summary>
    private void ProcessStoriesFromQueryResult(IAsyncResult asyncResult)
    {
      WebRequestReturnResult<IStoryList> action = asyncResult.AsyncState as WebRequestReturnResult<IStoryList>;

      if (action == null)
      {
        throw new InvalidOperationException("User state was the wrong type.");
      }

      try
      {
        WebResponse response = action.Request.EndGetResponse(asyncResult);
        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
        {
          string queryResult = sr.ReadToEnd();

          IStoryXmlAdapter adapter = ObjectFactoryInstance.Create<IStoryXmlAdapter>();

          IStoryList returnValue = ObjectFactoryInstance.Create<IStoryList>();

          adapter.Adapt(queryResult, returnValue);

          Deployment.Current.
            Dispatcher.BeginInvoke(
            delegate() { action.ReturnResult.Notify(returnValue); });
        }
      }
      catch (Exception)
      {
        Deployment.Current.
          Dispatcher.BeginInvoke(
          delegate() { action.ReturnResult.Notify(null); });
      }
    }

    /// <summary>
    /// Completion handler for ResolveMp3UrlFromM3u; it hands the caller the first web address found
    /// in the playlist.
    /// </summary>
    private void ProcessMp3ResolveResult(IAsyncResult asyncResult)
    {
      WebRequestReturnResult<string> action = asyncResult.AsyncState as WebRequestReturnResult<string>;

      if (action == null)
      {
        throw new InvalidOperationException("User state was the wrong type.");
      }

      try
      {
        WebResponse response = action.Request.EndGetResponse(asyncResult);
        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
        {
          string m3uFileText = sr.ReadToEnd();

          // The playlist is read one line at a time so that comment and header lines can be
          // skipped.
          StringReader stringReader = new StringReader(m3uFileText);

          string urlToMp3File = stringReader.ReadLine();

          while (urlToMp3File != null && (urlToMp3File.StartsWith("http://") == false))
          {
            urlToMp3File = stringReader.ReadLine();
          }

          Deployment.Current.
            Dispatcher.BeginInvoke(
            delegate() { action.ReturnResult.Notify(urlToMp3File); });
        }
      }
      catch (Exception ex)
      {
        // Unlike the story lookups, a failure here passes the exception itself to the caller.
        Deployment.Current.
          Dispatcher.BeginInvoke(
          delegate() { action.ReturnResult.Notify(ex); });
      }
    }

    /// <summary>
    /// Starts the playlist download and returns at once; the caller receives the MP3 address or an
    /// exception through the callback on the dispatcher.
    /// </summary>
    public void ResolveMp3UrlFromM3u(ReturnResult<string> action, string m3uUri)
    {
      // An empty address is also rejected with ArgumentNullException.
      if (string.IsNullOrEmpty(m3uUri))
      {
        throw new ArgumentNullException("m3uUri", "m3uUri is null.");
      }
      if (action == null)
      {
        throw new ArgumentNullException("action", "action is null.");
      }

      // The catch rethrows unchanged, so errors from WebRequest.Create, such as an unsupported
      // scheme or a malformed address, surface to the caller on this thread.
      try
      {
        HttpWebRequest request = WebRequest.Create(m3uUri) as HttpWebRequest;

        request.BeginGetResponse(new AsyncCallback(ProcessMp3ResolveResult),
          new WebRequestReturnResult<string>(request, action));
      }
      catch (Exception)
      {
        throw;
      }
    }
  }
}
