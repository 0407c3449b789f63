using System;
using System.Linq;
using System.Text;

namespace Dordaren.Npr.DataAccess
{
  /// <summary>
  /// This class is used to sanitize data coming in from an external feed.
  /// </summary>
  public static class DataAccessUtility
  {
    /// <summary>
    /// Removes &lt;em&gt;, &lt;/em&gt;, &lt;strong&gt;, &lt;/strong&gt;, &lt;p&gt; and &lt;/p&gt;
    /// tags, including the encoded forms of the em and strong tags.
    /// </summary>
    public static string ReplaceUndisplayableHtml(string original)
    {
      // A null input is returned as null rather than an empty string, so callers passing a
      // possibly missing value must still handle null.
      if (original == null)
      {
        return null;
      }

      StringBuilder result = new StringBuilder(original);

      // Each tag is removed in both its encoded and literal form. Removal is plain text
      // replacement, so tags with attributes such as a styled paragraph tag are left in place.
      result.Replace("&lt;em&gt;", string.Empty);
      result.Replace("&lt;/em&gt;", string.Empty);
      result.Replace("<em>", string.Empty);
      result.Replace("</em>", string.Empty);

      result.Replace("&lt;strong&gt;", string.Empty);
      result.Replace("&lt;/strong&gt;", string.Empty);
      result.Replace("<strong>", string.Empty);
      result.Replace("</strong>", string.Empty);

      result.Replace("</p>", string.Empty);
      result.Replace("<p>", string.Empty);

      return result.ToString();
    }
  }
}
