<?xml version="1.0" encoding="utf-8"?>
<!-- Pohoda's stock list (response to ProductImportRequestTemplate) as the shop's catalogue: a product base (by its
     catalogue number), its name and a product (its ID kept against the stock item and its storage) per stock item. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension"
  xmlns:stk="http://www.stormware.cz/schema/version_2/stock.xsd" exclude-result-prefixes="x stk">
  <xsl:template match="/">
    <CATALOGUE>
      <xsl:for-each select="//stk:stockHeader">
        <PRODUCTBASE CatalogueNumber="{stk:code}"/>
        <PRODUCTTEXTS CatalogueNumber="{stk:code}" Name="{stk:name}"/>
        <PRODUCT UniqueID="{x:CreateProductInShopID(stk:id, stk:storage)}" CatalogueNumber="{stk:code}" AmountInStore="{stk:count}"/>
      </xsl:for-each>
    </CATALOGUE>
  </xsl:template>
</xsl:stylesheet>
