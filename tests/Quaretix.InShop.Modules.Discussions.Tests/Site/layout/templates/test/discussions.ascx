<%@ Control Language="C#" %>
<%@ Register TagPrefix="disc" Namespace="Quaretix.InShop.Modules.Discussions" Assembly="Quaretix.InShop.Modules.Discussions" %>
<ul class="discussion"><disc:GetDiscussions runat="server"><li><disc:GetDiscItem runat="server" Property="Subject" />: <disc:GetDiscItem runat="server" Property="Content" /> (<disc:GetDiscItem runat="server" Property="Author" />)</li></disc:GetDiscussions></ul>
