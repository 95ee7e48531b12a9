<%@ Page Language="C#" Inherits="Quaretix.InShop.Modules.Statistics.Tests.StatisticsTestPage" %>
