<?xml version="1.0" encoding="utf-8"?>
<!-- The exported products (PRODUCT.xml) as a CSV list: code, name, amount in store. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:template match="/">
    <xsl:text>UniqueID;Code;Name;AmountInStore&#10;</xsl:text>
    <xsl:for-each select="*/PRODUCT">
      <xsl:value-of select="@UniqueID" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@TextID" /><xsl:text>;"</xsl:text>
      <xsl:value-of select="@Name" /><xsl:text>";</xsl:text>
      <xsl:value-of select="@AmountInStore" /><xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
