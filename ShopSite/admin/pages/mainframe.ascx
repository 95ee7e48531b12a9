<%@ Control Language="C#" %>
<%-- The layout of the discussions' administration (058) when its actions are called without WebAdmin. --%>
<!DOCTYPE html>
<html>
<head>
<title>Administrace diskusí</title>
</head>
<body class="admin">
<div class="mainbar"><shop:IncludeMainBar runat="server" /></div>
</body>
</html>
