using SYBELOR;
using Xunit;

public class DataTests
{
    [Fact]
    public void Html2Ntext_and_Ntext2Html_undo_each_other_for_quotes_and_entities()
    {
        foreach (string s in new[] { "it's", "a & b", "&#39;", "&amp;#39;", "<b>'x'</b>" })
        {
            string stored = Data.Html2Ntext(s);
            Assert.DoesNotContain("'", stored);
            Assert.Equal(s, Data.Ntext2Html(stored));
        }
    }
}

