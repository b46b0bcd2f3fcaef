<%@ Page language="c#" AutoEventWireup="false" Inherits="csDemoSnippet.System" %>
<html>
<body>
<form runat="server">
<p>Words: <asp:TextBox id="txtSort" runat="server" /> <asp:Button id="butSort" runat="server" Text="Sort" /></p>
<p>Radius: <asp:TextBox id="txtRadius" runat="server" /> <asp:Button id="butCalculate" runat="server" Text="Calculate" /></p>
<asp:Literal id="litResult" runat="server" />
</form>
</body>
</html>
