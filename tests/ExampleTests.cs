using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

namespace Welvivo.Web.Controls.Tests
{
	/// <summary>
	/// The example page served the way the README starts it: fastcgi-mono-server4 behind nginx,
	/// then read by a plain client and by headless Chromium.
	/// </summary>
	public class ExampleTests
	{
		const string Address = "http://127.0.0.1:8080/Default.aspx";

		[Fact]
		public void ExampleServesScriptKeepsViewStateAndFitsListsInBrowser()
		{
			string run = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../example/run"));
			Process host = Process.Start(new ProcessStartInfo("bash", run) { UseShellExecute = false });
			try
			{
				WebClient web = new WebClient();
				string page = WaitForPage(web);

				// One include for both boxes, one startup call per box.
				MatchCollection includes = Regex.Matches(page, "<script src=\"(/WebResource.axd[^\"]+)\"");
				Assert.Single(includes);
				Assert.Equal(2, Regex.Matches(page, "__ScrollableListBoxRefineHeightAndWidth").Count);
				Assert.Contains("__ScrollableListBoxRefineHeightAndWidth('Long');", page);
				Assert.Contains("__ScrollableListBoxRefineHeightAndWidth('Bordered');", page);
				string script = web.DownloadString("http://127.0.0.1:8080" + HttpUtility.HtmlDecode(includes[0].Groups[1].Value));
				Assert.Contains("function __ScrollableListBoxRefineHeightAndWidth(id)", script);

				// BorderColor is set in code on the first request only, so after the postback it
				// can only come from view state.
				NameValueCollection form = new NameValueCollection();
				form["__VIEWSTATE"] = Field(page, "__VIEWSTATE");
				form["__EVENTVALIDATION"] = Field(page, "__EVENTVALIDATION");
				form["Long"] = "Three";
				form["Post"] = "Post back";
				string posted = Encoding.UTF8.GetString(web.UploadValues(Address, form));
				Assert.Contains("BORDER-COLOR: Red;", posted);
				Assert.Contains("<option selected=\"selected\" value=\"Three\">", posted);
				Assert.Contains("<span id=\"Selected\">Three</span>", posted);

				string dom = Browse();
				Assert.Contains("<select name=\"Long\" size=\"8\" id=\"Long\">", dom);
				Assert.Contains("id=\"Bordered\" style=\"width: 300px;\"", dom);
			}
			finally
			{
				// The script stops fastcgi-mono-server4 and nginx when it is ended.
				Process.Start("kill", host.Id.ToString()).WaitForExit();
				host.WaitForExit();
			}
		}

		static string WaitForPage(WebClient web)
		{
			for (int tries = 0; ; tries++)
			{
				try
				{
					return web.DownloadString(Address);
				}
				catch (WebException) when (tries < 120)
				{
					Thread.Sleep(1000);
				}
			}
		}

		static string Field(string page, string name)
		{
			return Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
		}

		static string Browse()
		{
			string profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			ProcessStartInfo start = new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --no-first-run --disable-background-networking --disable-component-update --disable-sync --user-data-dir=" + profile + " --dump-dom " + Address)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			using (Process chromium = Process.Start(start))
			{
				string dom = chromium.StandardOutput.ReadToEnd();
				chromium.WaitForExit();
				Directory.Delete(profile, true);
				return dom;
			}
		}
	}
}
