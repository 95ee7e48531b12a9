<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- A product rating with its replies (AdminReplyProductRating). --%>
<h2><disc:GetRatingItem runat="server" Property="Subject" /></h2>
<p><disc:GetRatingItem runat="server" Property="Content" /> (<disc:GetRatingItem runat="server" Property="Author" />, <disc:GetRatingItem runat="server" Property="rating" />)</p>
<ul class="replies"><disc:GetProductRatings runat="server" OnlyAllowed="false"><li><disc:GetRatingItem runat="server" Property="Subject" />: <disc:GetRatingItem runat="server" Property="Content" /></li></disc:GetProductRatings></ul>
