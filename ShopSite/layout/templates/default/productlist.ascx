<%@ Control Language="C#" %>
<h1><shop:GetLevel runat="server" Property="Name" /></h1>
<ul class="products"><shop:ProductList runat="server" FormDisabled="true"><li><a href="<shop:GetProduct runat="server" Property="Url" />"><shop:GetProduct runat="server" Property="Name" /></a></li></shop:ProductList></ul>
