<%@ Page Language="C#" Inherits="Valrinor.Web.Giris" %>
<%@ Register TagPrefix="uc" TagName="FooterPano" Src="~/UserControls/FooterPano.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Valrinor - Giriş</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Valrinor</h2>
        <p>
            <label for="txtKullaniciAdi">Kullanıcı Adı</label>
            <asp:TextBox ID="txtKullaniciAdi" runat="server" />
        </p>
        <p>
            <label for="txtSifre">Şifre</label>
            <asp:TextBox ID="txtSifre" runat="server" TextMode="Password" />
        </p>
        <asp:Button ID="btnGiris" runat="server" Text="Giriş" OnClick="btnGiris_Click" />
        <p><asp:Label ID="lblMesaj" runat="server" ForeColor="Red" /></p>
    </form>
    <uc:FooterPano ID="FooterPano" runat="server" />
</body>
</html>
