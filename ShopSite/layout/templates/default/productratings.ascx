<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- The product's ratings (GetRatings&ProductID=, where a posted rating returns): each with its mark and a link to it (ShowProductRating), and the rating form (ShowProductRatingForm). --%>
<h1>Hodnocení: <shop:GetProduct runat="server" Property="Name" /></h1>
<ul class="ratings"><disc:GetProductRatings runat="server"><li><a href="shop.aspx?action=ShowProductRating&amp;ID=<disc:GetRatingItem runat="server" Property="IDDiscItem" />"><disc:GetRatingItem runat="server" Property="Subject" /></a> (<disc:GetRatingItem runat="server" Property="Author" />, <disc:GetRatingItem runat="server" Property="rating" />/5): <disc:GetRatingItem runat="server" Property="Content" /></li></disc:GetProductRatings></ul>
<p><a href="shop.aspx?action=ShowProductRatingForm&amp;ProductID=<shop:GetProduct runat="server" Property="IDProduct" />">Ohodnotit výrobek</a></p>
