<%@ Control Language="C#" %>
<p class="offer"><shop:Link runat="server" Href="~/scripts/shop.aspx">Akce {sleva 10 %}: <shop:GetLevel runat="server" Property="Name" /></shop:Link></p>
