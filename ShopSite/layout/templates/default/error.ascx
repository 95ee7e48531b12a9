<%@ Control Language="C#" %>
<div class="error"><h1><shop:GetText runat="server" TextID="ErrorTitle" HtmlDisabled="true" /></h1>
<p><shop:ErrorMessages runat="server" Property="LastError" /></p>
<%-- the refusal of the action (its system message, e.g. a discussion post's wrong e-mail) --%>
<p class="message"><%= Server.HtmlEncode(Convert.ToString(((Quaretix.InShop.ShopManager.IInShopBasePage)Page).ShopManager.SystemMessage)) %></p></div>
