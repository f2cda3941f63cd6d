using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ChallanReport.Tests
{
    // One visitor of the site at http://127.0.0.1:8080: its own cookies (so its own session), no redirects followed.
    public sealed class Browser
    {
        private const string Site = "http://127.0.0.1:8080/";
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });

        public HttpResponseMessage Last { get; private set; }
        public string Html { get; private set; } = "";

        public async Task<string> Get(string page)
        {
            Last = await client.GetAsync(Site + page);
            return Html = await Last.Content.ReadAsStringAsync();
        }

        // Posts the form of the page last read back to it, with its hidden fields and the given fields.
        public async Task<string> PostBack(string page, Dictionary<string, string> fields)
        {
            foreach (Match hidden in Regex.Matches(Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                fields.TryAdd(hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value));
            }
            Last = await client.PostAsync(Site + page, new FormUrlEncodedContent(fields));
            return Html = await Last.Content.ReadAsStringAsync();
        }

        // What an AutoPostBack radio button of the report's group posts when it is chosen.
        public Task<string> ChooseReport(string page, string radio)
        {
            return PostBack(page, new Dictionary<string, string> { ["__EVENTTARGET"] = radio, ["__EVENTARGUMENT"] = "", ["ReportType"] = radio });
        }

        public async Task<string> SignIn(string user, string password)
        {
            await Get("frmLogin.aspx");
            return await PostBack("frmLogin.aspx", new Dictionary<string, string> { ["txtUserName"] = user, ["txtPassword"] = password, ["btnLogin"] = "Sign in" });
        }

        public static async Task<Browser> SignedIn(string user)
        {
            Browser browser = new Browser();
            await browser.SignIn(user, user + "-pw");
            return browser;
        }
    }
}
