<%@ Page Language="C#" Inherits="Quaretix.InShop.Modules.Events.Tests.EventTestPage" %>
