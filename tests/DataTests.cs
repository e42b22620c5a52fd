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

[Collection("server")]
public class DataServerTests
{
    private readonly MisServerFixture server;
    public DataServerTests(MisServerFixture server) { this.server = server; }

    [Fact]
    public void HttpGet_reads_the_web_servers_answer_as_text()
    {
        Data.MISIP = server.MISIP;
        string answer = Data.HttpGet("http://" + Data.MISIP + "/mis/pc_desk/csharp_user_login.aspx", "username=lisi&password=" + Data.SHA1_Hash("123456") + "&hardware=x");
        Assert.StartsWith("login_ok|李四|技术部|1002|", answer);
    }
}
