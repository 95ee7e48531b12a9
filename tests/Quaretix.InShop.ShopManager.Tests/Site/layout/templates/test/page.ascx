<%@ Control Language="C#" %>
<h1><shop:GetLevel runat="server" Property="Name" /></h1>
<p class="sum"><shop:Evaluate runat="server" Expression="2 + 3" /></p>
<p class="home"><shop:Link runat="server" Href="~/scripts/shop.aspx">Home</shop:Link></p>
<div class="tree"><shop:LevelBasicTree runat="server" ShowTopLevel="false" LevelDepth="3" ExpandedLevelCount="0" ShowNodeIcons="false" /></div>
<ul class="levels"><shop:LevelList runat="server"><li><shop:GetLevel runat="server" Property="Name" /></li></shop:LevelList></ul>
<ul class="sublevels"><shop:LevelList runat="server"><li><shop:GetLevel runat="server" Property="Name" /><shop:LevelList runat="server">(<shop:GetLevel runat="server" Property="Name" />)</shop:LevelList></li></shop:LevelList></ul>
<ul class="products"><shop:ProductList runat="server" FormDisabled="true"><li><shop:GetProduct runat="server" Property="CatalogueNumber" />: <shop:GetProduct runat="server" Property="Name" /></li></shop:ProductList></ul>
