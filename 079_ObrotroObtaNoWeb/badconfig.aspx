<%@ Page Language="C#" Inherits="Obrotro.ObtaNo.Web.CorePage" %>
<html>
<head><title>ObtaNo</title></head>
<body><form runat="server"></form></body>
</html>
