<%@ Control Language="C#" %>
<div class="product"><h1><shop:GetProduct runat="server" Property="Name" /></h1>
<p class="code"><shop:GetProduct runat="server" Property="CatalogueNumber" /></p></div>
