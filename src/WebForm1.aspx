<%@ Page language="c#" AutoEventWireup="false" Inherits="csDemoSnippet.WebForm1" %>
<html>
<body>
<form runat="server">
<p>First name: <asp:TextBox id="txtFirstName" runat="server" />
<asp:RequiredFieldValidator id="vldFirstName" runat="server" ControlToValidate="txtFirstName" ErrorMessage="The first name is required.">*</asp:RequiredFieldValidator></p>
<p>Last name: <asp:TextBox id="txtLastName" runat="server" />
<asp:RequiredFieldValidator id="vldLastName" runat="server" ControlToValidate="txtLastName" ErrorMessage="The last name is required.">*</asp:RequiredFieldValidator></p>
<p><asp:Button id="butLookUp" runat="server" Text="Look up" /></p>
<asp:ValidationSummary id="vldSummary" runat="server" />
<p>Titles: <asp:DropDownList id="drpTitles" runat="server" /></p>
</form>
</body>
</html>
