<%@ Page Language="C#" Inherits="Quaretix.InShop.Modules.Discussions.Tests.DiscussionTestPage" %>
