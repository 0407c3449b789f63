using System.Collections.Generic;

namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// The stories of one program or podcast.
    /// </summary>
    public interface IStoryList
    {
        string Title { get; set; }
        string Teaser { get; set; }
        string TeaserMini { get; set; }
        string UrlToHtml { get; set; }
        string UrlToApi { get; set; }
        IList<IStory> Stories { get; set; }
    }
}
