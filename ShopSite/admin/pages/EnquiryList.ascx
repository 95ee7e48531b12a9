<%@ Control Language="C#" %>
<%@ Register TagPrefix="wa" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<h2>Ankety</h2>
<wa:DrawDataGridViewForEnquiry runat="server" />
