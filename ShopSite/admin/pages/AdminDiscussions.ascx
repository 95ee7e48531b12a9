<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- The posts of the product discussion (AdminDiscussions), newest changes first, each with its state switches. --%>
<h2>Příspěvky v diskusi</h2>
<table class="discussions">
<tr><th>Předmět</th><th>Autor</th><th>E-mail</th><th>Skrytý</th><th></th></tr>
<disc:GetAdminDiscussions runat="server">
<tr><td><a href='shop.aspx?action=WebAdmin&amp;SubAction=ShowAdminDiscItem&amp;ParentID=<disc:GetDiscItem runat="server" Property="IDDiscItem" />'><disc:GetDiscItem runat="server" Property="Subject" /></a></td>
<td><disc:GetDiscItem runat="server" Property="Author" /></td>
<td><disc:GetDiscItem runat="server" Property="Email" /></td>
<td><disc:GetDiscItem runat="server" Property="Forbidden" /></td>
<td><a href='shop.aspx?action=WebAdmin&amp;SubAction=enablediscitem&amp;parentid=<disc:GetDiscItem runat="server" Property="IDDiscItem" />'>Zobrazit</a>
| <a href='shop.aspx?action=WebAdmin&amp;SubAction=disablediscitem&amp;parentid=<disc:GetDiscItem runat="server" Property="IDDiscItem" />'>Skrýt</a>
| <a href='shop.aspx?action=WebAdmin&amp;SubAction=AdminReplyForm&amp;ParentID=<disc:GetDiscItem runat="server" Property="IDDiscItem" />'>Odpovědět</a></td></tr>
</disc:GetAdminDiscussions>
</table>
