/*
 * Describes an RSS channel by its description, image address and title, plus the list of its
 * entries.
 */
using Dordaren.Npr.Common.DomainModel;
using System.Collections.Generic;

namespace Dordaren.Npr.Business
{
    public class RssFeedItemList : IRssFeedItemList
    {
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }

        private IList<IRssFeedItem> m_Items;

        public IList<IRssFeedItem> Items
        {
            get
            {
                // Creating the list on first read means Items never returns null, even after it
                // has been set to null.
                if (m_Items == null)
                {
                    m_Items = new List<IRssFeedItem>();
                }

                return m_Items;
            }
            set
            {
                this.m_Items = value;
            }
        }
    }
}
