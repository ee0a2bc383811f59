<%@ Page Language="C#" AutoEventWireup="true" Inherits="Prinemex.WebService.WebAPI.UserInfo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>User info</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Caller (web server): <asp:Label ID="iisAuthenticatedIdentityLabel" runat="server" /></p>
        <p>Process identity: <asp:Label ID="windowsIdentityLabel" runat="server" /></p>
    </form>
</body>
</html>
