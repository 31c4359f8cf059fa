/*
 * Pairs an HTML text string with the SBDocument it was produced for.
 */
namespace storybox
{
    class HTMLDoc
    {
        public SBDocument docInfo;
        public string html = "";

        public HTMLDoc(string htmText, SBDocument doc)
        {
            html = htmText;
            docInfo = doc;
        }
    }
}
