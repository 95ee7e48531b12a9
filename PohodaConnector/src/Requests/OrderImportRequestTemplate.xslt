<?xml version="1.0" encoding="utf-8"?>
<!-- Request of the Pohoda connector for the received orders to import into the shop (their states), only the
     changes since the last import in the changes-only modes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xslExtension="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd" xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd" exclude-result-prefixes="xslExtension">
  <xsl:output method="xml" encoding="windows-1250" indent="yes"/>
  <xsl:template match="/">
    <dat:dataPack id="OrderImportRequest" ico="{xslExtension:GetIco()}" application="InShop" version="2.0" note="Export objednávek do InShopu">
      <dat:dataPackItem id="OrderImportRequest" version="2.0">
        <lst:listOrderRequest version="2.0" orderType="receivedOrder" orderVersion="2.0">
          <lst:requestOrder>
            <xsl:if test="xslExtension:IsChangeExchangeMode()">
              <ftr:filter><ftr:lastChanges><xsl:value-of select="xslExtension:LastImportExchange('ImportOrder')"/></ftr:lastChanges></ftr:filter>
            </xsl:if>
          </lst:requestOrder>
        </lst:listOrderRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
