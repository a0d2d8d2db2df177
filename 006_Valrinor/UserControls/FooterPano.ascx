<%@ Control Language="C#" Inherits="Valrinor.Web.UserControls.FooterPano" %>
<footer id="footer"><div id="menuDiv" runat="server"></div></footer>
