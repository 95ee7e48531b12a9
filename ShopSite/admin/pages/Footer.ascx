<%@ Control Language="C#" %>
<p class="footer">Administrace obchodu</p>
