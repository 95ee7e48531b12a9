<%@ Control Language="C#" %>
<div class="error"><h1><shop:GetText runat="server" TextID="ErrorTitle" HtmlDisabled="true" /></h1>
<p><shop:ErrorMessages runat="server" Property="LastError" /></p></div>
