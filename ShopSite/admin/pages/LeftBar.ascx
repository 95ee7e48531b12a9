<%@ Control Language="C#" %>
<%-- The administration's menu: each item is a subaction of the action WebAdmin; the statistics report of this month's visits. --%>
<ul class="menu">
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=MainPage">Úvod</a></li>
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=EnquiryList">Ankety</a></li>
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=NewsList">Novinky</a></li>
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=DiscussionList">Diskuse</a></li>
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=AdminDiscussions">Příspěvky v diskusi</a></li>
<li><a href="shop.aspx?action=WebAdmin&amp;SubAction=PartnersList">Partneři</a></li>
<li><a href="shop.aspx?action=StatisticsReport&amp;report=ItemVisits&amp;from=<%= DateTime.Today.ToString("yyyy-MM-01") %>&amp;period=month">Statistiky</a></li>
</ul>
