<%@ Control Language="C#" %>
<%@ Register TagPrefix="wa" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<h2>Diskuse</h2>
<wa:DrawDiscussionTreeView runat="server" />
