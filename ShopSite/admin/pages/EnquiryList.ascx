<%@ Control Language="C#" %>
<%@ Register TagPrefix="wa" Namespace="Quaretix.InShop.Modules.WebAdmin" Assembly="Quaretix.InShop.Modules.WebAdmin" %>
<%-- The polls (the grid generates no columns of its own): the question and a link to its answers and counts (EnquiryDetail). --%>
<h2>Ankety</h2>
<wa:DrawDataGridViewForEnquiry runat="server">
<Columns>
<asp:BoundField DataField="Question" HeaderText="Otázka" />
<asp:HyperLinkField DataNavigateUrlFields="IDEnquiry" DataNavigateUrlFormatString="~/scripts/shop.aspx?action=WebAdmin&amp;SubAction=EnquiryDetail&amp;ide={0}" Text="Výsledky" />
</Columns>
</wa:DrawDataGridViewForEnquiry>
