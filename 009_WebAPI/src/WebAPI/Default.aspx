<%@ Page Language="C#" AutoEventWireup="true" Inherits="Prinemex.WebService.WebAPI.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Prinemex Web Service</title>
</head>
<body>
    <h1>Prinemex Web Service</h1>
    <p id="ServiceDescription" runat="server"></p>
    <table>
        <tr>
            <td>Swagger:</td>
            <td id="SwaggerState" runat="server">
                <asp:HyperLink ID="SwaggerLink" runat="server" NavigateUrl="~/swagger/ui/index" Visible="false">Open the API documentation (Swagger)</asp:HyperLink>
            </td>
        </tr>
    </table>
</body>
</html>
