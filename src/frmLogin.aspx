<%@ Page Language="C#" AutoEventWireup="true" Inherits="frmLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        User name: <asp:TextBox ID="txtUserName" runat="server" /><br />
        Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /><br />
        <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /><br />
        <asp:Label ID="lblMsg" runat="server" />
    </form>
</body>
</html>
