<%@ Page Language="C#" Inherits="Valrinor.Web.devextest" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>devextest</title>
</head>
<body>
    <form id="form1" runat="server">
        <dx:ASPxGridView ID="gv1" runat="server" DataSourceID="EntityServerModeDataSource1" />
        <dx:EntityServerModeDataSource ID="EntityServerModeDataSource1" runat="server" OnSelecting="EntityServerModeDataSource1_Selecting" />
    </form>
</body>
</html>
