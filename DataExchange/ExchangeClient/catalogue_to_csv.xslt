<?xml version="1.0" encoding="utf-8"?>
<!-- The exported products (PRODUCT.xml) as a CSV list: UniqueID, catalogue number and name (from PRODUCTBASE.xml and
     PRODUCTTEXTS.xml beside it), amount in store. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:variable name="bases" select="document('PRODUCTBASE.xml', /)/*/PRODUCTBASE" />
  <xsl:variable name="texts" select="document('PRODUCTTEXTS.xml', /)/*/PRODUCTTEXTS" />
  <xsl:template match="/">
    <xsl:text>UniqueID;CatalogueNumber;Name;AmountInStore&#10;</xsl:text>
    <xsl:for-each select="*/PRODUCT">
      <xsl:variable name="base" select="@IDProductBase" />
      <xsl:value-of select="@UniqueID" /><xsl:text>;</xsl:text>
      <xsl:value-of select="$bases[@IDProductBase = $base]/@CatalogueNumber" /><xsl:text>;"</xsl:text>
      <xsl:value-of select="$texts[@IDProductBase = $base]/@Name" /><xsl:text>";</xsl:text>
      <xsl:value-of select="@AmountInStore" /><xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
