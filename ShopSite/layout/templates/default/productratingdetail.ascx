<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- One rating (ShowProductRating&ID=): its subject, author, mark and text, and the way back to the product's ratings. --%>
<h1><disc:GetRatingItem runat="server" Property="Subject" /></h1>
<p class="rating"><disc:GetRatingItem runat="server" Property="Author" />, <disc:GetRatingItem runat="server" Property="rating" />/5</p>
<p><disc:GetRatingItem runat="server" Property="Content" /></p>
<p><a href="shop.aspx?action=GetRatings&amp;ProductID=<disc:GetRatingItem runat="server" Property="IDProduct" />">Hodnocení: <shop:GetProduct runat="server" Property="Name" /></a></p>
