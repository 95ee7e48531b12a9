<%@ Page Language="C#" Inherits="Quaretix.InShop.ShopManager.Tests.ShopTestPage" %>
