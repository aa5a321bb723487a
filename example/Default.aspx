<%@ Page Language="C#" %>
<%@ Register TagPrefix="wv" Namespace="Welvivo.Web.Controls" Assembly="Welvivo.Web.Controls" %>
<script runat="server">
	protected void Page_Load(object sender, EventArgs e)
	{
		// Set on the first request only: after a postback the colour comes back from view state.
		if (!IsPostBack)
		{
			Bordered.BorderColor = System.Drawing.Color.Red;
		}
	}

	protected void Post_Click(object sender, EventArgs e)
	{
		Selected.Text = Long.SelectedItem == null ? "" : Long.SelectedItem.Text;
	}
</script>
<html>
<body>
<form runat="server">
	<wv:ScrollableListBox id="Long" runat="server" Width="150px" Height="80px">
		<asp:ListItem>An item far too long for the box it stands in</asp:ListItem>
		<asp:ListItem>Two</asp:ListItem>
		<asp:ListItem>Three</asp:ListItem>
		<asp:ListItem>Four</asp:ListItem>
		<asp:ListItem>Five</asp:ListItem>
		<asp:ListItem>Six</asp:ListItem>
		<asp:ListItem>Seven</asp:ListItem>
		<asp:ListItem>Eight</asp:ListItem>
	</wv:ScrollableListBox>
	<wv:ScrollableListBox id="Bordered" runat="server" Width="300px" BorderWidth="1px" BorderStyle="Solid">
		<asp:ListItem>Red</asp:ListItem>
		<asp:ListItem>Green</asp:ListItem>
	</wv:ScrollableListBox>
	<asp:Button id="Post" runat="server" Text="Post back" OnClick="Post_Click" />
	<asp:Label id="Selected" runat="server" />
</form>
</body>
</html>
