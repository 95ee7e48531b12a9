<?xml version="1.0" encoding="utf-8"?>
<!-- The external shop's export of its goods (Zasoby.xml: /shop/item with code, name, price and priceVat) as the shop's
     catalogue: a product base by its catalogue number and a product per item, the item's code its unique ID. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/">
    <CATALOGUE>
      <xsl:for-each select="/shop/item">
        <PRODUCTBASE CatalogueNumber="{@code}"/>
        <PRODUCT UniqueID="{@code}" CatalogueNumber="{@code}" Name="{@name}"/>
      </xsl:for-each>
    </CATALOGUE>
  </xsl:template>
</xsl:stylesheet>
