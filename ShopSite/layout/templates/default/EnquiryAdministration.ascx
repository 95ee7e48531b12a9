<%@ Control Language="C#" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Quaretix.InShop.Modules.Enquiry" %>
<%-- The polls' administration (EnquiryAdministration, and ResetCount after the reset): each poll with its answers' counts (up to ten answers) and the reset of its counts (ResetCount). --%>
<h1>Ankety</h1>
<enq:GetEnquires runat="server"><div class="enquiry"><h2><enq:GetEnquiry runat="server" Property="Question" /></h2>
<table class="counts">
<tr><td><enq:GetEnquiry runat="server" Property="Answer1" /></td><td><enq:GetEnquiry runat="server" Property="count1" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer2" /></td><td><enq:GetEnquiry runat="server" Property="count2" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer3" /></td><td><enq:GetEnquiry runat="server" Property="count3" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer4" /></td><td><enq:GetEnquiry runat="server" Property="count4" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer5" /></td><td><enq:GetEnquiry runat="server" Property="count5" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer6" /></td><td><enq:GetEnquiry runat="server" Property="count6" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer7" /></td><td><enq:GetEnquiry runat="server" Property="count7" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer8" /></td><td><enq:GetEnquiry runat="server" Property="count8" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer9" /></td><td><enq:GetEnquiry runat="server" Property="count9" /></td></tr>
<tr><td><enq:GetEnquiry runat="server" Property="Answer10" /></td><td><enq:GetEnquiry runat="server" Property="count10" /></td></tr>
</table>
<p><a href="shop.aspx?action=ResetCount&amp;ide=<enq:GetEnquiry runat="server" Property="IDEnquiry" />">Vynulovat</a></p></div></enq:GetEnquires>
