/*
 * Groups stories under a shared title, teasers and links. The constructor starts Stories empty so
 * a new list can be filled directly.
 */
using Dordaren.Npr.Common.DomainModel;
using System.Collections.Generic;

namespace Dordaren.Npr.Business
{
    public class StoryList : IStoryList
    {
        public StoryList()
        {
            this.Stories = new List<IStory>();
        }
        
        public string Title { get; set; }
        public string Teaser { get; set; }
        public string TeaserMini { get; set; }
        public string UrlToHtml{ get; set; }
        public string UrlToApi { get; set; }
        
        public IList<IStory> Stories { get; set; }
    }
}
