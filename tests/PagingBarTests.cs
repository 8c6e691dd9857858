/*
 * Tests a paging control by building it with a total page count, current page and window size,
 * forcing it to create its child controls, and then checking link texts, CSS classes, click
 * handling and a view-state round trip. Each test builds its bar through Bar, which starts
 * view-state tracking first. Links and Texts read back the generated LinkButtons in order.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace BRAVIVIA.WebControls{
	public class PagingBarTests{
		// Reaches the protected view state members, as the page does for its controls.
		class StatefulBar : PagingBar{
			public void Track(){TrackViewState();}
			public object Save(){return SaveViewState();}
			public void Restore(object state){LoadViewState(state);}
		}
		static StatefulBar Bar(int total, int current, int shown){
			StatefulBar bar = new StatefulBar();
			// Tracking starts before the properties are set, so those values are written to view
			// state and Save returns them.
			bar.Track();
			bar.TotalNPages = total;
			bar.CurrentPage = current;
			bar.PagesDisplayed = shown;
			return bar;
		}
		static LinkButton[] Links(PagingBar bar){
			// No child has this ID; the lookup is only made so the bar builds its child controls
			// before they are read.
			bar.FindControl("none");
			return bar.Controls.OfType<LinkButton>().ToArray();
		}
		static string Texts(PagingBar bar){
			return string.Join(" ", Links(bar).Select(l => l.Text));
		}
		static void Click(LinkButton link){
			// Gives the postback a minimal request context before the link raises its click.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
			((IPostBackEventHandler)link).RaisePostBackEvent("");
		}

		[Fact]
		public void RendersTableWithWindowCentredOnCurrentPage(){
			// With 20 pages, current page 7 and 10 shown, the window starts at 7 - 5 = 2 and runs
			// to 11, so arrows appear on both sides.
			PagingBar bar = Bar(20, 7, 10);
			Assert.Equal("<< < 2 3 4 5 6 7 8 9 10 11 > >>", Texts(bar));
			Assert.StartsWith("<table", ((LiteralControl)bar.Controls[0]).Text);
		}

		[Theory]
		[InlineData(20, 2, 10, "1 2 3 4 5 6 7 8 9 10 > >>")]
		[InlineData(20, 19, 10, "<< < 11 12 13 14 15 16 17 18 19 20")]
		public void ShowsArrowsOnlyWherePagesAreLeftOut(int total, int current, int shown, string texts){
			Assert.Equal(texts, Texts(Bar(total, current, shown)));
		}

		[Fact]
		public void ClampsPagesDisplayedAndCurrentPageToTotal(){
			PagingBar bar = Bar(5, 9, 8);
			Assert.Equal("1 2 3 4 5", Texts(bar));
			Assert.Equal(5, bar.CurrentPage);
			Assert.Equal(5, bar.PagesDisplayed);
		}

		[Fact]
		public void StylesLinksAndSelectedPage(){
			PagingBar bar = Bar(20, 7, 10);
			bar.CSSClassLinks = "link";
			bar.CSSClassSelectedPage = "sel";
			Assert.All(Links(bar), l => Assert.Equal(l.Text == "7" ? "sel" : "link", l.CssClass));
			PagingBar plain = Bar(20, 7, 10);
			plain.CSSClassLinks = "link";
			Assert.All(Links(plain), l => Assert.Equal("link", l.CssClass));
		}

		[Theory]
		[InlineData("9", 9)]
		[InlineData("<<", 1)]
		[InlineData("<", 6)]
		[InlineData(">", 8)]
		[InlineData(">>", 20)]
		public void ClickRaisesChangePageThenRedrawsAroundPickedPage(string text, int picked){
			PagingBar bar = Bar(20, 7, 10);
			bar.CSSClassSelectedPage = "sel";
			int selected = 0, seenCurrent = 0;
			bar.ChangePage += (sender, e) => {selected = e.SelectedPage; seenCurrent = bar.CurrentPage;};
			Click(Links(bar).Single(l => l.Text == text));
			Assert.Equal(picked, selected);
			// The handler runs while CurrentPage still holds the old value; the bar moves to the
			// picked page only afterwards.
			Assert.Equal(7, seenCurrent);
			Assert.Equal(picked, bar.CurrentPage);
			Assert.Equal(picked.ToString(), Links(bar).Single(l => l.CssClass == "sel").Text);
		}

		[Fact]
		public void ViewStateRebuildsTheSameBarAndItsClicks(){
			// The current page 25 is clamped to 20, so the window is 11 to 20. Links[3] is then
			// "12", after "<<", "<" and "11".
			StatefulBar shown = Bar(20, 25, 10);
			string texts = Texts(shown);
			StatefulBar next = new StatefulBar();
			next.Restore(shown.Save());
			Assert.Equal(20, next.CurrentPage);
			Assert.Equal(texts, Texts(next));
			int selected = 0;
			next.ChangePage += (sender, e) => selected = e.SelectedPage;
			Click(Links(next)[3]);
			Assert.Equal(12, selected);
		}
	}
}
