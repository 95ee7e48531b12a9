<?xml version="1.0" encoding="utf-8"?>
<!-- The goods file fetched by the universal XML connector (Zbozi.xml: /products/product with code and name) as the
     shop's catalogue: a product base by its catalogue number, its name and a product per item, its shop ID kept
     against the code. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/">
    <CATALOGUE>
      <xsl:for-each select="/products/product">
        <PRODUCTBASE CatalogueNumber="{@code}"/>
        <PRODUCTTEXTS CatalogueNumber="{@code}" Name="{@name}"/>
        <PRODUCT UniqueID="{x:TranslateExternalID(@code)}" CatalogueNumber="{@code}"/>
      </xsl:for-each>
    </CATALOGUE>
  </xsl:template>
</xsl:stylesheet>
