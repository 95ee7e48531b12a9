<%@ Control Language="C#" %>
<%@ Register TagPrefix="wa" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<h2>Diskuse</h2>
<%-- the tree in a server form, where ASP.NET writes its script and the postback function its links call --%>
<form runat="server"><wa:DrawDiscussionTreeView runat="server" /></form>
