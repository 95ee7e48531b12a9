<%@ Control Language="C#" %>
<%= Quaretix.InShop.ShopManager.ShopManager.CreateFriendlyUrl(null, (Quaretix.InShop.BusinessLayer.SelectedProduct)null, "DoViewProductDetail", new System.Collections.Hashtable { { "ProductID", 5 } }) %>
