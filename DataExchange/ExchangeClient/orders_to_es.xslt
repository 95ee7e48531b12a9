<?xml version="1.0" encoding="utf-8"?>
<!-- The downloaded orders (ORDER.xml) as the economic system's text file orders.txt. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:template match="/">
    <xsl:text>UniqueID;OrderNumber;Customer;State;CreatedOn;Note&#10;</xsl:text>
    <xsl:for-each select="*/ORDER">
      <xsl:value-of select="@UniqueID" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@OrderNumber" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@Customer" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@State" /><xsl:text>;</xsl:text>
      <xsl:value-of select="@CreatedOn" /><xsl:text>;"</xsl:text>
      <xsl:value-of select="@Note" /><xsl:text>"&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
