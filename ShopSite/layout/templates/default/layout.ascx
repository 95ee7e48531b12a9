<%@ Control Language="C#" %>
<!DOCTYPE html>
<html>
<head>
<title><shop:GetText runat="server" TextID="ShopTitle" HtmlDisabled="true" /></title>
<link rel="stylesheet" href="<%= ResolveUrl("~/layout/schemata/default/style.css") %>" />
</head>
<body>
<shop:IncludeTemplate runat="server" TemplatePath="header.ascx" />
<div class="tree"><shop:LevelBasicTree runat="server" ShowTopLevel="false" LevelDepth="3" ExpandedLevelCount="0" ShowNodeIcons="false" /></div>
<div class="main"><shop:IncludeMainBar runat="server" /></div>
<div class="footer">Kontakt: <shop:Config runat="server" config="MailBasic" Property="RecipientAddress" /></div>
</body>
</html>
