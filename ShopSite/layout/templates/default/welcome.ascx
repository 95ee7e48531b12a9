<%@ Control Language="C#" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Quaretix.InShop.Modules.Enquiry" %>
<h1><shop:GetText runat="server" TextID="WelcomeTitle" HtmlDisabled="true" /></h1>
<shop:LevelList runat="server"><h2><shop:GetLevel runat="server" Property="Name" /></h2>
<shop:LevelList runat="server"><shop:LevelList runat="server"><h3><a href="<shop:GetLevel runat="server" Property="Url" />"><shop:GetLevel runat="server" Property="Name" /></a></h3>
<ul class="products"><shop:ProductList runat="server" FormDisabled="true"><li><a href="<shop:GetProduct runat="server" Property="Url" />"><shop:GetProduct runat="server" Property="Name" /></a></li></shop:ProductList></ul>
</shop:LevelList></shop:LevelList></shop:LevelList>
<enq:IncludeEnquiry runat="server" />
