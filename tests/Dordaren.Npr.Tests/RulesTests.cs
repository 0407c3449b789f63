/*
 * Pins down the behaviour of the XElement extension readers, which return the caller's default
 * when a value is absent or won't parse, and of the HTML cleanup applied to story text. It also
 * checks what the RSS and query-story adapters fill in for stories whose XML is sparse. Each
 * adapter comes from ObjectFactory and fills an IStoryList from a raw XML string.
 */
using System;
using System.Xml.Linq;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Common.Repositories;
using Dordaren.Npr.DataAccess;
using Dordaren.Npr.Factories;
using Xunit;

namespace Dordaren.Npr.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: reading XML values, cleaning feed text, and the adapters'
    /// defaults.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void XmlValuesFallBackToTheDefault()
        {
            // The element mixes values that parse (count, pubDate) with values that don't
            // (duration holds 12x, storyDate holds yesterday), so both the parsed path and the
            // fallback path run.
            XElement story = XElement.Parse(
                "<story id='5'><duration>12x</duration><storyDate>yesterday</storyDate>" +
                "<pubDate>Tue, 05 Mar 2013 10:00:00 -0500</pubDate><count>42</count>" +
                "<link type='api'>a</link><link type='html'>h</link></story>");
            var fallback = new DateTime(2000, 1, 1);

            Assert.Equal("5", story.GetAttributeValue("id", "none"));
            Assert.Equal("none", story.GetAttributeValue("missing", "none"));
            Assert.Null(story.GetChildElement("missing"));
            Assert.Equal("none", story.GetChildElementValue("missing", "none"));
            // 12x is not an int, so the default 7 comes back; on the next line count parses to 42
            // and its default is ignored.
            Assert.Equal(7, story.GetChildElementValue("duration", 7));
            Assert.Equal(42, story.GetChildElementValue("count", 7));
            Assert.Equal(fallback, story.GetChildElementValue("storyDate", fallback));
            Assert.Equal(fallback, story.GetChildElementValue("missing", fallback));
            // The -0500 offset is honoured: 10:00 at -5 hours is 15:00 UTC, which is then
            // converted to local time, so the test holds in any machine time zone.
            Assert.Equal(new DateTimeOffset(2013, 3, 5, 15, 0, 0, TimeSpan.Zero).LocalDateTime,
                story.GetChildElementValue("pubDate", fallback));
            // This overload matches on the type attribute, so it skips the api link and returns
            // the html link's text; no link has type short, so the next line gets the default.
            Assert.Equal("h", story.GetChildElementValue("link", "type", "html", "none"));
            Assert.Equal("none", story.GetChildElementValue("link", "type", "short", "none"));
        }

        [Fact]
        public void UndisplayableHtmlIsStripped()
        {
            // Both real tags and entity-escaped tags (&lt;em&gt;) are removed, leaving plain text
            // with the words and spacing intact.
            Assert.Equal("a bold and emphatic line",
                DataAccessUtility.ReplaceUndisplayableHtml(
                    "<p>a <strong>bold</strong> and &lt;em&gt;emphatic&lt;/em&gt; line</p>"));
            // A p tag that carries an attribute is returned unchanged.
            Assert.Equal("<p class=\"x\">kept", DataAccessUtility.ReplaceUndisplayableHtml("<p class=\"x\">kept"));
            Assert.Null(DataAccessUtility.ReplaceUndisplayableHtml(null));
        }

        [Fact]
        public void RssFeedWithoutChannelThrowsAndItemsDefaultTheirDateAndAudio()
        {
            var factory = new ObjectFactory();
            IRssFeedXmlAdapter adapter = factory.Create<IRssFeedXmlAdapter>();

            // An rss document with no channel element throws InvalidOperationException instead of
            // producing an empty list.
            Assert.Throws<InvalidOperationException>(
                () => adapter.Adapt("<rss><item><title>t</title></item></rss>", factory.Create<IStoryList>()));

            IStoryList storyList = factory.Create<IStoryList>();
            adapter.Adapt("<rss><channel><title>T</title><item><title>bare</title></item></channel></rss>", storyList);

            IStory story = Assert.Single(storyList.Stories);
            Assert.Equal("bare", story.Title);
            Assert.Equal(string.Empty, story.UrlToMp3);
            // With no date the item gets 1970-01-01 and StoryDate copies PublishDate; with no
            // audio, UrlToMp3 is an empty string, not null.
            Assert.Equal(new DateTime(1970, 1, 1), story.PublishDate);
            Assert.Equal(story.PublishDate, story.StoryDate);
        }

        [Fact]
        public void QueryStoryWithoutShowOrganizationOrAudioGetsEmptyDefaults()
        {
            var factory = new ObjectFactory();
            IStoryList storyList = factory.Create<IStoryList>();

            factory.Create<IStoryXmlAdapter>().Adapt(
                "<list><title>L</title><story id='9'><title>bare</title></story></list>", storyList);

            IStory story = Assert.Single(storyList.Stories);
            Assert.Equal("9", story.Id);
            // Unlike the RSS adapter, this adapter gives missing dates DateTime.MinValue, every
            // missing string an empty value, Duration 0 and an empty paragraph list.
            Assert.Equal(DateTime.MinValue, story.ShowDate);
            Assert.Equal(string.Empty, story.ShowName);
            Assert.Equal(string.Empty, story.OrganizationName);
            Assert.Equal(string.Empty, story.OrganizationAbbreviation);
            Assert.Equal(string.Empty, story.OrganizationUrl);
            Assert.Equal(0, story.Duration);
            Assert.Equal(string.Empty, story.UrlToMp3);
            Assert.Equal(string.Empty, story.UrlToWindowsMedia);
            Assert.Equal(string.Empty, story.Author);
            Assert.Equal(DateTime.MinValue, story.StoryDate);
            Assert.Empty(story.Paragraphs);
        }
    }
}
