<?xml version="1.0" encoding="utf-8"?>
<!-- The shop's orders as received orders of Pohoda: a data pack with one item per order; the order's transfer record
     keeps Pohoda's ID of the received order. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd" xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  exclude-result-prefixes="x">
  <xsl:template match="/ORDER">
    <dat:dataPack id="Orders" ico="{x:GetIco()}" application="InShop" version="2.0">
      <xsl:for-each select="ORDER">
        <xsl:if test="x:CreateTransferRecord(@UniqueID, '', @OrderNumber)"/>
        <dat:dataPackItem id="{@UniqueID}" version="2.0">
          <ord:order version="2.0">
            <ord:orderHeader>
              <ord:orderType>receivedOrder</ord:orderType>
              <ord:numberOrder><xsl:value-of select="@OrderNumber"/></ord:numberOrder>
            </ord:orderHeader>
          </ord:order>
        </dat:dataPackItem>
      </xsl:for-each>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
