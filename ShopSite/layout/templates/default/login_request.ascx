<%@ Control Language="C#" %>
<%-- A visitor who must sign in first (the page login_request of the polls' and discussions' actions): the sign-in (DoLogin), after which the shop runs the action queued for it. --%>
<form class="login" method="post" action="<%= ResolveUrl("~/scripts/shop.aspx") %>?action=DoLogin">
<h1>Přihlášení</h1>
<p>Pro tuto akci se musíte přihlásit.</p>
<p><label>Uživatelské jméno <input type="text" name="UserName" /></label></p>
<p><label>Heslo <input type="password" name="Password" /></label></p>
<p><input type="submit" value="Přihlásit" /></p>
</form>
