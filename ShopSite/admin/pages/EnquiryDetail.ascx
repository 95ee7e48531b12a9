<%@ Control Language="C#" %>
<%@ Register TagPrefix="wa" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<h2>Výsledky ankety</h2>
<wa:DetailDetailsViewForEnquiry runat="server" />
<wa:DetailGraphEnquiry runat="server" />
