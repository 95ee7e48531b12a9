<?xml version="1.0" encoding="utf-8"?>
<!-- The storages of Pohoda's stock items as levels (used when the storage tree gives the shop's levels). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
  xmlns:stk="http://www.stormware.cz/schema/version_2/stock.xsd" exclude-result-prefixes="stk">
  <xsl:template match="/">
    <LEVELS>
      <xsl:for-each select="//stk:stockHeader/stk:storage">
        <LEVEL Name="{.}"/>
      </xsl:for-each>
    </LEVELS>
  </xsl:template>
</xsl:stylesheet>
