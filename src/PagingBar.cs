/*
 * Renders a table row of numbered page links, with first/previous links and next/last links shown
 * only when pages lie outside the visible window. Each link's Command handler works out the target
 * page, raises ChangePage, stores it as CurrentPage and rebuilds the links. The paging numbers
 * live in ViewState, so they carry across postbacks, and they must be set before the control is
 * built.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BRAVIVIA.WebControls{
	[DefaultProperty("Text")]
	[ToolboxData("<{0}:PagingBar runat=\"server\" PagesDisplayed=\"10\" CurrentPage=\"1\" TotalNPages=\"1\"></{0}:PagingBar>")]
	public class PagingBar : Control,INamingContainer{
		private string _linkStyle;
		private string _selectedLinkStyle;
		public event ChangePageHandler ChangePage;
		protected void OnChangePage(ChangePageEventArgs e){
			if(ChangePage != null){
				ChangePage(this, e);
			}
		}

		protected override void CreateChildControls(){
			// The clamped values are written back to ViewState, so they persist past this request.
			if(PagesDisplayed > TotalNPages){
				PagesDisplayed = TotalNPages;
			}
			if(CurrentPage > TotalNPages){
				CurrentPage = TotalNPages;
			}
			int i;
			// The window is centred on CurrentPage: with CurrentPage 7, PagesDisplayed 5 and 20
			// pages, i is 5 and k is 9.
			i = CurrentPage-PagesDisplayed/2;
			if(i<1){
				i=1;
			}
			int k;
			k=i+PagesDisplayed-1;
			if(k>TotalNPages){
				k=TotalNPages;
			}
			// Near the end the window shifts left to stay full: CurrentPage 19 gives i 17 and k
			// 20, then i becomes 16, showing pages 16 to 20.
			if(k-PagesDisplayed+1<i){
				i=k-PagesDisplayed+1;
			}
			Controls.Add(new LiteralControl("<table width=\"100%\"><tr><td align=\"left\">"));
			if(i != 1){
				LinkButton LB=new LinkButton();
				LB.Text = "<<";
				LB.CssClass = CSSClassLinks;
				LB.CommandArgument = "<<";
				LB.Command += new CommandEventHandler(linkClick);
				Controls.Add(LB);
				Controls.Add(new LiteralControl("&nbsp;"));
				LinkButton LB1=new LinkButton();
				LB1.Text = "<";
				LB1.CssClass = CSSClassLinks;
				LB1.CommandArgument = "<";
				LB1.Command += new CommandEventHandler(linkClick);
				Controls.Add(LB1);
				Controls.Add(new LiteralControl("&nbsp;"));
			}
			for(int j=0;i+j<=k;j++){					
				LinkButton LB=new LinkButton();
				LB.Text = (i+j).ToString();
				LB.CssClass = CSSClassLinks;
				// The current page keeps its link but gets the selected-page class.
				if(i+j==CurrentPage){
					LB.CssClass = CSSClassSelectedPage;
				}
				LB.CommandArgument = (i+j).ToString();
				LB.Command += new CommandEventHandler(linkClick);
				Controls.Add(LB);
				Controls.Add(new LiteralControl("&nbsp;"));
			}
			if(k < TotalNPages){
				Controls.Add(new LiteralControl("&nbsp;"));
				LinkButton LB=new LinkButton();
				LB.Text = ">";
				LB.CssClass = CSSClassLinks;
				LB.CommandArgument = ">";
				LB.Command += new CommandEventHandler(linkClick);
				Controls.Add(LB);
				Controls.Add(new LiteralControl("&nbsp;"));
				LinkButton LB1=new LinkButton();
				LB1.Text = ">>";
				LB1.CssClass = CSSClassLinks;
				LB1.CommandArgument = ">>";
				LB1.Command += new CommandEventHandler(linkClick);
				Controls.Add(LB1);
				Controls.Add(new LiteralControl("&nbsp;"));
			}
			Controls.Add(new LiteralControl("</td></tr></table>"));
		}
		/// <summary>
		/// "&lt;" and "&gt;" are relative to CurrentPage; any other argument is a page number
		/// produced by the loop above.
		/// </summary>
		private void linkClick(object sender, CommandEventArgs args){
			Context.Trace.Warn("linkClick", "linkClick");
			ChangePageEventArgs e=new ChangePageEventArgs();
			switch((string)args.CommandArgument){
				case "<<":
					e.SelectedPage = 1;
					break;
				case "<":
					e.SelectedPage = CurrentPage-1;
					break;
				case ">":
					e.SelectedPage = CurrentPage+1;
					break;
				case ">>":
					e.SelectedPage = TotalNPages;
					break;
				default:
					e.SelectedPage = int.Parse((string)args.CommandArgument);
					break;
			}
			// Handlers run while CurrentPage still holds the old page, so they can compare it with
			// e.SelectedPage.
			OnChangePage(e);
			// Rebuilding here makes this same response show the window around the new page.
			this.Controls.Clear();
			this.CurrentPage = e.SelectedPage;
			this.CreateChildControls();
		}
		#region properties
		[
		Category("Paging"),
		Bindable(true),
		DefaultValue("")
		]
		public int TotalNPages{
			// Reading this before it has been assigned throws, because the stored value is null.
			get{return (int) ViewState["_totalNPages"];}
			set{ViewState["_totalNPages"] = value;}
		}
		[
		Category("Paging"),
		Bindable(true),
		DefaultValue("")
		]
		public int CurrentPage{
			get{return (int) ViewState["_currentPage"];}
			set{ViewState["_currentPage"] = value;}
		}
		[
		Category("Apareance"),
		Bindable(true),
		DefaultValue("")
		]
		public int PagesDisplayed{
			get{return (int) ViewState["_maxDisplayPages"];}
			set{ViewState["_maxDisplayPages"] = value;}
		}
		[
		Category("Apareance"),
		DefaultValue("")
		]
		public string CSSClassLinks{
			get{
				// A null class becomes an empty string.
				if(_linkStyle == null || _linkStyle == string.Empty){
					return "";
				}else{
					return _linkStyle;
				}
			}
			set{_linkStyle = value;}
		}
		[
		Category("Apareance"),
		DefaultValue("")
		]
		public string CSSClassSelectedPage{
			get{
				// Without its own class, the selected page falls back to the ordinary link class.
				if(_selectedLinkStyle != null && _selectedLinkStyle != string.Empty){
					return _selectedLinkStyle;
				}else{
					return CSSClassLinks;
				}
			}
			set{_selectedLinkStyle = value;}
		}
		#endregion
	}
}
