<?xml version="1.0" encoding="utf-8"?>
<!-- The article IDs of Money S4/S5's e-shop view as the list of the shop's product IDs (each kept against its ID). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/Table">
    <LIST><xsl:for-each select="Columns/Column"><ITEM UniqueID="{x:TranslateExternalID(@Value, 'Products', '')}"/></xsl:for-each></LIST>
  </xsl:template>
</xsl:stylesheet>
