<%@ Control Language="C#" %>
<h1>Administrace obchodu</h1>
