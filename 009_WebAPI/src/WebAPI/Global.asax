<%@ Application Inherits="Prinemex.WebService.WebAPI.Global" Language="C#" %>
