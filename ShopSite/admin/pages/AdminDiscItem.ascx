<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- A post with its replies (ShowAdminDiscItem, AdminReplyDiscItem). --%>
<h2><disc:GetDiscItem runat="server" Property="Subject" /></h2>
<p><disc:GetDiscItem runat="server" Property="Content" /> (<disc:GetDiscItem runat="server" Property="Author" />)</p>
<ul class="replies"><disc:GetDiscussions runat="server" OnlyAllowed="false"><li><disc:GetDiscItem runat="server" Property="Subject" />: <disc:GetDiscItem runat="server" Property="Content" /> (<disc:GetDiscItem runat="server" Property="Author" />)</li></disc:GetDiscussions></ul>
<p><a href='shop.aspx?action=WebAdmin&amp;SubAction=AdminReplyForm&amp;ParentID=<disc:GetDiscItem runat="server" Property="IDDiscItem" />'>Odpovědět</a></p>
