/*
 * Drives the running site over HTTP with Browser and checks the challan report's returned HTML by
 * substring and regular expression. Each test starts its own Browser, and so its own cookie
 * session, signs in as a named user where needed, and asserts on status codes, shown values, the
 * wording of limits, and which controls appear for the user's role and the challan's state.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace ChallanReport.Tests
{
    // Users, challans and results are those of tests/data.sql.
    public class ReportTests
    {
        /// <summary>
        /// Challan 9001 is expected to hold at least one released item and one still under test, so
        /// both the customer radio and the hidden print button are checked on it.
        /// </summary>
        private const string Challan = "challanreport.aspx?ChallanID=9001";

        [Fact]
        public async Task ReportWithoutSignInRedirectsToSignIn()
        {
            Browser browser = new Browser();
            await browser.Get("challanreport.aspx?ChallanID=1");
            // Found is HTTP 302, seen here because Browser does not follow redirects.
            Assert.Equal(HttpStatusCode.Found, browser.Last.StatusCode);
            Assert.Equal("/frmLogin.aspx", browser.Last.Headers.Location.OriginalString);
        }

        [Fact]
        public async Task SignInSetsTheSessionOnlyForTheRightPassword()
        {
            Browser browser = new Browser();
            Assert.Contains("The user name or password is wrong.", await browser.SignIn("officer", "wrong"));
            // After a wrong password the session has no user, so the report still redirects.
            await browser.Get(Challan);
            Assert.Equal(HttpStatusCode.Found, browser.Last.StatusCode);

            // The same Browser's cookies carry the session into this second sign-in, after which
            // the report loads.
            Assert.Contains("You are signed in.", await browser.SignIn("officer", "officer-pw"));
            await browser.Get(Challan);
            Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
            Assert.Contains("Lab Ref.:", browser.Html);
        }

        [Fact]
        public async Task InternalReportShowsEachItemWithItsResults()
        {
            Browser browser = await Browser.SignedIn("officer");
            string html = await browser.Get(Challan);
            Assert.Contains("Acme Castings, 4 Foundry Road", html);
            Assert.Contains(">CH-77<", html);
            Assert.Contains(">LR-101<", html);
            Assert.Contains(">MS Plate 12 mm<", html);
            Assert.Contains(">LR-102<", html);
            Assert.Contains(">09-Mar-2026<", html);   // the tested item's report date
            Assert.Contains(">Tensile Test<", html);
            Assert.Contains(">IS 1608<", html);
            Assert.Contains("<b>LR-101-1</b>", html);
            Assert.Contains("<b>LR-101-2</b>", html);
            Assert.DoesNotContain("LR-101-3", html);
            // [^>]* lets each cell carry attributes; the row runs parameter name, then two
            // results.
            Assert.Matches(">Yield Strength</td><td[^>]*>310</td><td[^>]*>305.5</td>", html);
            // -NA- fills a cell that has no result.
            Assert.Matches(">Elongation</td><td[^>]*>-NA-</td><td[^>]*>-NA-</td>", html);
            Assert.Matches(">\\s*Not satisfactory</textarea>", html);
            Assert.Contains("<b>tester</b>", html);
        }

        [Fact]
        public async Task LimitsAreWordedByWhichOfMinAndMaxAreSet()
        {
            Browser browser = await Browser.SignedIn("officer");
            string html = await browser.Get(Challan);
            // A limit with only Min. set shows the value to three decimals followed by Min.; with
            // both set it reads min To max with three spaces on each side of To; with only Max.
            // set it ends in Max.
            Assert.Matches(">305.5</td><td[^>]*>250.000 Min.</td>", html);
            Assert.Matches(">460</td><td[^>]*>410.000   To   550.000</td>", html);
            Assert.Matches(">-NA-</td><td[^>]*>23.000 Max.</td>", html);
            Assert.Matches(">Hardness</td>(<td[^>]*>-NA-</td>)+<td[^>]*>--</td>", html);
            Assert.Matches(">Ductile</td><td[^>]*>&nbsp;</td>", html);
        }

        [Fact]
        public async Task CustomerReportShowsACertificateForEachItemAndTheInternalRadioBringsTheReportBack()
        {
            Browser browser = await Browser.SignedIn("staff");
            // The report is read before the radio is chosen so that PostBack finds its hidden
            // fields in Html.
            await browser.Get(Challan);
            string html = await browser.ChooseReport(Challan, "rdbtnCustomReport");
            Assert.Matches("Certificate No :</td><td[^>]*>LR-101</td><td[^>]*>Date:</td><td[^>]*>10-Mar-2026<", html);
            Assert.Contains(">Acme Castings, 4 Foundry Road<", html);
            Assert.Matches("Challan No :</td><td[^>]*>CH-77</td><td[^>]*>Date :</td><td[^>]*>05-Mar-2026<", html);
            Assert.Contains(">MS Plate 16 mm<", html);
            Assert.Contains(">IS 2062  Gr. E250<", html);
            Assert.Matches(">Yield Strength</td><td[^>]*>MPa</td><td[^>]*>310</td>", html);
            Assert.Contains("The material conforms to IS 2062  Gr.  E250", html);
            // Both wordings appear because the certificates of different items conform and do not
            // conform.
            Assert.Contains("The material doesnot conforms to IS 2062  Gr.  E250", html);
            Assert.DoesNotContain("Lab Ref.:", html);

            html = await browser.ChooseReport(Challan, "rdbtninternalReport");
            Assert.Contains("Lab Ref.:", html);
            Assert.DoesNotContain("Certificate No", html);
        }

        [Fact]
        public async Task CustomerRadioShowsOnlyWhenAnItemIsReleased()
        {
            Browser browser = await Browser.SignedIn("officer");
            Assert.Contains("id=\"rdbtnCustomReport\"", await browser.Get(Challan));
            // Challan 9002 is expected to have no released item.
            Assert.DoesNotContain("id=\"rdbtnCustomReport\"", await browser.Get("challanreport.aspx?ChallanID=9002"));
        }

        [Fact]
        public async Task RemarkBoxIsEditableOnlyForAReviewingOfficer()
        {
            Browser officer = await Browser.SignedIn("officer");
            Assert.DoesNotMatch("<textarea[^>]*disabled", await officer.Get(Challan));
            Browser tester = await Browser.SignedIn("tester");
            // The tester's role gets the remark textarea rendered disabled.
            Assert.Matches("<textarea[^>]*disabled", await tester.Get(Challan));
        }

        [Fact]
        public async Task PrintIsHiddenWhileAnItemIsStillTested()
        {
            Browser browser = await Browser.SignedIn("officer");
            Assert.DoesNotContain("id=\"btnPrint\"", await browser.Get(Challan));
            // Challan 9003 is expected to have no item still under test.
            Assert.Contains("id=\"btnPrint\"", await browser.Get("challanreport.aspx?ChallanID=9003"));
        }
    }
}
