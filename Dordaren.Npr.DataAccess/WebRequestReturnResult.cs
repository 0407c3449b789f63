/*
 * Pairs an HttpWebRequest with a ReturnResult<T> callback so both can be carried as one object.
 * The constructor rejects null for either one, and both are fixed after construction and exposed
 * read-only.
 */
using Dordaren.Npr.Common;
using System;
using System.Net;

namespace Dordaren.Npr.DataAccess
{
  public class WebRequestReturnResult<T>
  {
    private HttpWebRequest m_Request;
    private ReturnResult<T> m_ReturnResult;

    public WebRequestReturnResult(HttpWebRequest request, ReturnResult<T> action)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request",
          "request is null.");
      }
      if (action == null)
      {
        throw new ArgumentNullException("action", "action is null.");
      }

      this.m_Request = request;
      this.m_ReturnResult = action;
    }

    public HttpWebRequest Request
    {
      get { return m_Request; }
    }
    public ReturnResult<T> ReturnResult
    {
      get { return m_ReturnResult; }
    }
  }
}
