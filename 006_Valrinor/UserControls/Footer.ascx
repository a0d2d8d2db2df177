<%@ Control Language="C#" Inherits="Valrinor.Web.UserControls.Footer" %>
<footer id="footer"><div id="menuDiv" runat="server"></div></footer>
