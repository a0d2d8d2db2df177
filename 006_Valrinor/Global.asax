<%@ Application Language="C#" Inherits="Valrinor.Web.Global" %>
