<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<div class="product"><h1><shop:GetProduct runat="server" Property="Name" /></h1>
<p class="code"><shop:GetProduct runat="server" Property="CatalogueNumber" /></p></div>
<p><a href="<%= ResolveUrl("~/scripts/shop.aspx") %>?action=GetRatings&amp;ProductID=<shop:GetProduct runat="server" Property="IDProduct" />">Hodnocení výrobku</a></p>
<%-- The product's discussion: its posts, and the form of a new post (AddItemToDiscussion), which returns to this page. --%>
<h2>Diskuse</h2>
<ul class="discussion"><disc:GetDiscussions runat="server"><li><strong><disc:GetDiscItem runat="server" Property="Subject" /></strong> (<disc:GetDiscItem runat="server" Property="Author" />): <disc:GetDiscItem runat="server" Property="Content" /></li></disc:GetDiscussions></ul>
<form class="discussion" method="post" action="<%= ResolveUrl("~/scripts/shop.aspx") %>?action=AddItemToDiscussion">
<input type="hidden" name="ProductID" value="<shop:GetProduct runat="server" Property="IDProduct" />" />
<input type="hidden" name="redirect" value="<shop:GetProduct runat="server" Property="Url" />" />
<p><label>Jméno <input type="text" name="Name" /></label></p>
<p><label>E-mail <input type="text" name="Email" /></label></p>
<p><label>Předmět <input type="text" name="Subject" /></label></p>
<p><label>Text <textarea name="Body"></textarea></label></p>
<p><input type="submit" value="Odeslat" /></p>
</form>
