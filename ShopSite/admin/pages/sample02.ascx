<%@ Control Language="C#" %>
<%-- The subaction TestEditor: a plain text editor. --%>
<h2>Editor</h2>
<form method="post" action="shop.aspx?action=WebAdmin&amp;SubAction=TestEditor">
<textarea name="text" rows="10" cols="80"></textarea>
<p><input type="submit" value="Uložit" /></p>
</form>
