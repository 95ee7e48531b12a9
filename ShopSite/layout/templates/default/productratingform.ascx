<%@ Control Language="C#" %>
<%-- The rating form (ShowProductRatingForm&ProductID=) posting AddProductRating, which returns to the product's ratings; a refused rating comes back here with its reason (the error and the action's system message). --%>
<h1>Hodnocení: <shop:GetProduct runat="server" Property="Name" /></h1>
<p class="error"><shop:ErrorMessages runat="server" Property="FirstError" /></p>
<p class="message"><%= Server.HtmlEncode(Convert.ToString(((Quaretix.InShop.ShopManager.IInShopBasePage)Page).ShopManager.SystemMessage)) %></p>
<form class="rating" method="post" action="shop.aspx?action=AddProductRating">
<input type="hidden" name="ProductID" value="<shop:GetProduct runat="server" Property="IDProduct" />" />
<p><label>Jméno <input type="text" name="Name" /></label></p>
<p><label>E-mail <input type="text" name="Email" /></label></p>
<p><label>Předmět <input type="text" name="Subject" /></label></p>
<p><label>Známka <select name="Mark"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></label></p>
<p><label>Text <textarea name="Body"></textarea></label></p>
<p><input type="submit" value="Odeslat" /></p>
</form>
