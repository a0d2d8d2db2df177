<%@ Control Language="C#" Inherits="Valrinor.Web.UserControls.Header" %>
<header id="header">
    <ul class="h-menu">
        <li><a href="<%= ResolveUrl("~/AnaSayfa.aspx") %>">Anasayfa</a></li>
        <li><a href="<%= ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx") %>">Raporlar</a></li>
        <li <%= ModulYetkileri() %>><a href="<%= ResolveUrl("~/devextest.aspx") %>">Kullanıcılar</a></li>
        <li class="dropdown">
            <a href="#">Duyurular <asp:Literal ID="ltrlDuyuruAdeti" runat="server" /></a>
            <div class="lv-body"><asp:Literal ID="ltrlDuyuruItems" runat="server" /></div>
        </li>
        <li class="h-user"><%= HttpUtility.HtmlEncode(GetUserName()) %></li>
    </ul>
</header>
