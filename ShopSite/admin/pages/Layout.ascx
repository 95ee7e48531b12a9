<%@ Control Language="C#" %>
<%-- The web administration's layout (the action WebAdmin of 068): header, menu, the main bar its subaction chose, footer. --%>
<!DOCTYPE html>
<html>
<head>
<title>Administrace obchodu</title>
</head>
<body class="admin">
<div class="header"><shop:IncludeHeader runat="server" /></div>
<div class="leftbar"><shop:IncludeLeftBar runat="server" /></div>
<div class="mainbar"><shop:IncludeMainBar runat="server" /></div>
<div class="footer"><shop:IncludeFooter runat="server" /></div>
</body>
</html>
