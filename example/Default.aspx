<%@ Page Language="C#" %>
<%@ Register TagPrefix="bv" Namespace="BRAVIVIA.WebControls" Assembly="PagingBar" %>
<script runat="server">
	void Bar_ChangePage(object sender, BRAVIVIA.WebControls.ChangePageEventArgs e){
		Picked.Text = "Picked page " + e.SelectedPage + "; CurrentPage was " + Bar.CurrentPage;
	}
</script>
<html>
<body>
	<form runat="server">
		<bv:PagingBar ID="Bar" runat="server" PagesDisplayed="5" CurrentPage="1" TotalNPages="12" CSSClassLinks="page" CSSClassSelectedPage="current" OnChangePage="Bar_ChangePage" />
		<asp:Label ID="Picked" runat="server" />
	</form>
</body>
</html>
