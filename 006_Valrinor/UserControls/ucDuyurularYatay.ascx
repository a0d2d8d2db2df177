<%@ Control Language="C#" Inherits="Valrinor.Web.UserControls.ucDuyurularYatay" %>
<div class="duyurular-yatay"><asp:Literal ID="ltrlDuyurular" runat="server" /></div>
