<%@ Control Language="C#" %>
<%@ Register TagPrefix="enq" Namespace="Quaretix.InShop.Modules.Enquiry" Assembly="Quaretix.InShop.Modules.Enquiry" %>
<%-- The poll the tag IncludeEnquiry chose (the newest shown now): its question, a vote per answer (EnquiryVote), the votes counted so far. --%>
<form class="enquiry" method="post" action="<%= ResolveUrl("~/scripts/shop.aspx") %>?action=EnquiryVote">
<h2><enq:GetEnquiry runat="server" Property="Title" /></h2>
<p><enq:GetEnquiry runat="server" Property="Question" /></p>
<input type="hidden" name="enquiryid" value="<enq:GetEnquiry runat="server" Property="IDEnquiry" />" />
<ul>
<li><label><input type="radio" name="answer" value="1" /> <enq:GetEnquiry runat="server" Property="Answer1" /></label> <span class="count"><enq:GetEnquiry runat="server" Property="formatedcount1" /></span></li>
<li><label><input type="radio" name="answer" value="2" /> <enq:GetEnquiry runat="server" Property="Answer2" /></label> <span class="count"><enq:GetEnquiry runat="server" Property="formatedcount2" /></span></li>
<li><label><input type="radio" name="answer" value="3" /> <enq:GetEnquiry runat="server" Property="Answer3" /></label> <span class="count"><enq:GetEnquiry runat="server" Property="formatedcount3" /></span></li>
</ul>
<p><input type="submit" value="Hlasovat" /> <span class="message"><enq:GetEnquiry runat="server" Property="message" /></span></p>
</form>
