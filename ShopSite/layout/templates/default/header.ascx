<%@ Control Language="C#" %>
<div class="header"><shop:Link runat="server" Href="~/scripts/shop.aspx"><shop:GetText runat="server" TextID="ShopTitle" HtmlDisabled="true" /></shop:Link>
<a class="admin" href="<%= ResolveUrl("~/scripts/shop.aspx") %>?action=WebAdmin">Administrace</a></div>
