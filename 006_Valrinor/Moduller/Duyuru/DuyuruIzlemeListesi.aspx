<%@ Page Language="C#" Inherits="Valrinor.Web.Moduller.Duyuru.DuyuruIzlemeListesi" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/UserControls/Header.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Valrinor - Duyurular</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:Header ID="Header" runat="server" />
        <div class="block-header"><h2>Duyurular</h2></div>
        <asp:Literal ID="ltrlDuyurular" runat="server" />
    </form>
</body>
</html>
