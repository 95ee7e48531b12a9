<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<%-- The administrator's reply to a post (AdminReplyForm, AdminReplyDiscItem). --%>
<h2>Odpověď na: <disc:GetDiscItem runat="server" Property="Subject" /></h2>
<form method="post" action="shop.aspx?action=WebAdmin&amp;SubAction=AdminReplyDiscItem">
<input type="hidden" name="ParentID" value='<disc:GetDiscItem runat="server" Property="IDDiscItem" />' />
<input type="hidden" name="ProductID" value='<disc:GetDiscItem runat="server" Property="IDProduct" />' />
<p><label>Jméno <input type="text" name="Name" /></label></p>
<p><label>E-mail <input type="text" name="Email" /></label></p>
<p><label>Předmět <input type="text" name="Subject" /></label></p>
<p><label>Text <textarea name="Body" rows="6" cols="60"></textarea></label></p>
<p><input type="submit" value="Odeslat" /></p>
</form>
