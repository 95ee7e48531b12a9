<%@ Control Language="C#" %>
<%-- Sign-in of an administrator or reseller; after signing in the shop runs the action WebAdmin again. --%>
<form class="login" method="post" action="shop.aspx?action=DoLogin">
<h2>Přihlášení do administrace</h2>
<p><label>Uživatelské jméno <input type="text" name="UserName" /></label></p>
<p><label>Heslo <input type="password" name="Password" /></label></p>
<p><input type="submit" value="Přihlásit" /></p>
</form>
