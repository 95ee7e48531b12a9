<?xml version="1.0" encoding="utf-8"?>
<!-- The external shop's export of its goods (Zasoby.xml: /shop/item with code, name, price and priceVat, each an
     attribute or a child element) as the shop's catalogue: a product base by its catalogue number, its name and a
     product per item, the item's code its unique ID; each item is counted as transferred (the run page's numbers). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/">
    <CATALOGUE>
      <xsl:for-each select="/shop/item">
        <xsl:variable name="code" select="string((@code | code)[1])"/>
        <xsl:variable name="name" select="string((@name | name)[1])"/>
        <xsl:if test="x:CreateTransferRecord($code, $code, $name, '', 'Success')"/>
        <PRODUCTBASE CatalogueNumber="{$code}"/>
        <PRODUCTTEXTS CatalogueNumber="{$code}" Name="{$name}"/>
        <PRODUCT UniqueID="{$code}" CatalogueNumber="{$code}"/>
      </xsl:for-each>
    </CATALOGUE>
  </xsl:template>
</xsl:stylesheet>
