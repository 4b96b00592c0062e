<%@ Application Codebehind="Global.asax.cs" Inherits="Eldavan.MvcApplication" Language="C#" %>
