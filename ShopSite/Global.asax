<%@ Application Inherits="Quaretix.InShop.ShopSite.Global" Language="C#" %>
