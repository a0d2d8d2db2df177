<%@ WebService Language="C#" Class="Valrinor.DataService" %>
