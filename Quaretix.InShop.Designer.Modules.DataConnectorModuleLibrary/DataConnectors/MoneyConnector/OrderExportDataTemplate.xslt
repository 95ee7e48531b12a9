<?xml version="1.0" encoding="utf-8"?>
<!-- The shop's orders as received orders for Money S3's e-shop import (I_OBJ, Objednavky.xml); the order's transfer
     record keeps Money's reference of the received order. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/ORDER">
    <MoneyData>
      <SeznamObjPrij>
        <xsl:for-each select="ORDER">
          <xsl:if test="x:CreateTransferRecord(@UniqueID, '', @OrderNumber)"/>
          <ObjPrij><Doklad><xsl:value-of select="@OrderNumber"/></Doklad></ObjPrij>
        </xsl:for-each>
      </SeznamObjPrij>
    </MoneyData>
  </xsl:template>
</xsl:stylesheet>
