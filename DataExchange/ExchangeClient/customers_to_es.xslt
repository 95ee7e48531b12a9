<?xml version="1.0" encoding="utf-8"?>
<!-- The downloaded customers (CUSTOMER.xml) as the economic system's text file customers.txt. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:template match="/">
    <xsl:text>Username;Disabled&#10;</xsl:text>
    <xsl:for-each select="*/CUSTOMER">
      <xsl:value-of select="@Username" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@Disabled" /><xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
