/*
 * Checks the scrollable list box by rendering it alone to a string and inspecting the HTML. Size
 * and border styles must land on a wrapping div whose id is the control ID plus a suffix, while
 * the inner select keeps none of them. Other tests pin point-decimal number formatting, the
 * refusal of negative sizes and the embedded toolbox image. Each test builds its own control, so
 * the only shared state is the thread culture, which one test restores.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace Welvivo.Web.Controls.Tests
{
	/// <summary>
	/// The control rendered on its own, without a page or host.
	/// </summary>
	public class ScrollableListBoxTests
	{
		/// <summary>
		/// Expected prefix when no width, height or border is set: the div carries only the two
		/// overflow rules, followed by a space before the closing quote.
		/// </summary>
		const string OverflowOnly = "<div style='OVERFLOW-X: auto;OVERFLOW-Y: auto; ' id='box_div'><select";

		static string Render(ScrollableListBox box)
		{
			// The markup is captured through an HtmlTextWriter over a StringWriter, with no page
			// around the control.
			StringWriter text = new StringWriter();
			box.RenderControl(new HtmlTextWriter(text));
			return text.ToString();
		}

		[Fact]
		public void RenderWrapsListInDivCarryingSizeAndBorder()
		{
			ScrollableListBox box = new ScrollableListBox { ID = "box", Width = Unit.Pixel(150), Height = Unit.Pixel(80) };
			box.BorderColor = Color.Red;
			box.BorderWidth = Unit.Pixel(2);
			box.BorderStyle = BorderStyle.Solid;
			box.Items.Add("first");

			string html = Render(box);

			Assert.StartsWith("<div style='OVERFLOW-X: auto;OVERFLOW-Y: auto; WIDTH: 150px;HEIGHT: 80px;BORDER-COLOR: Red;BORDER-WIDTH: 2px;BORDER-STYLE: Solid;' id='box_div'><select", html);
			Assert.Contains(">first</option>", html);
			Assert.EndsWith("</select></div>", html);
			// Cutting at the select tag checks that size and border were moved to the div rather
			// than copied onto the list.
			string select = html.Substring(html.IndexOf("<select"));
			Assert.DoesNotContain("px", select);
			Assert.DoesNotContain("border", select, StringComparison.OrdinalIgnoreCase);

			Assert.StartsWith(OverflowOnly, Render(new ScrollableListBox { ID = "box" }));
		}

		[Fact]
		public void RenderWritesFractionalSizeWithPointUnderCommaCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// German culture writes 12.5 as 12,5, so finding a point in the output shows the width
			// ignores the thread culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				ScrollableListBox box = new ScrollableListBox { ID = "box", Width = new Unit(12.5, UnitType.Em) };
				Assert.Contains("WIDTH: 12.5em;", Render(box));
			}
			finally
			{
				// Restored in finally so a failing assert does not leave later tests running under
				// German culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void NegativeSizesAreRefusedAndEmptyClearsThem()
		{
			ScrollableListBox box = new ScrollableListBox { ID = "box", Width = Unit.Pixel(10), Height = Unit.Pixel(10), BorderWidth = Unit.Pixel(1) };

			Assert.Throws<ArgumentOutOfRangeException>(() => box.Width = Unit.Pixel(-1));
			Assert.Throws<ArgumentOutOfRangeException>(() => box.Height = Unit.Pixel(-1));
			Assert.Throws<ArgumentOutOfRangeException>(() => box.BorderWidth = Unit.Pixel(-1));

			// Unit.Empty is accepted where negatives throw, and with all three cleared the div
			// falls back to the overflow-only style.
			box.Width = box.Height = box.BorderWidth = Unit.Empty;
			Assert.StartsWith(OverflowOnly, Render(box));
		}

		[Fact]
		public void ToolboxBitmapIsEmbeddedWhereTheAttributeLooks()
		{
			ToolboxBitmapAttribute attribute = (ToolboxBitmapAttribute)Attribute.GetCustomAttribute(typeof(ScrollableListBox), typeof(ToolboxBitmapAttribute));

			// Passes only if the resource the attribute points to is found and loads as a 16 by 16
			// image.
			Assert.Equal(new Size(16, 16), attribute.GetImage(typeof(ScrollableListBox)).Size);
		}
	}
}
