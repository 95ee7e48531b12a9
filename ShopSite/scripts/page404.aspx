<%@ Page Language="C#" %>
<%-- The page of an unknown address, to which the friendly-URL module rewrites what it can't translate: 404. --%>
<% Response.StatusCode = 404; %>
<!DOCTYPE html>
<html>
<head><title>Stránka nenalezena</title></head>
<body><h1>Stránka nenalezena</h1></body>
</html>
