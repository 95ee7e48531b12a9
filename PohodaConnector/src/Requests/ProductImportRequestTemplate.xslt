<?xml version="1.0" encoding="utf-8"?>
<!-- Request of the Pohoda connector for the stock items to import into the shop: chosen by the internet flag, a
     storage or a user filter (settings ProductImportRequestType/Value), only the changes since the last import
     in the changes-only modes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xslExtension="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd" xmlns:lStk="http://www.stormware.cz/schema/version_2/list_stock.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd" xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="xslExtension">
  <xsl:output method="xml" encoding="windows-1250" indent="yes"/>
  <xsl:template match="/">
    <xsl:variable name="type" select="xslExtension:GetProductImportRequestType()"/>
    <xsl:variable name="value" select="xslExtension:GetProductImportRequestValue()"/>
    <dat:dataPack id="ProductImportRequest" ico="{xslExtension:GetIco()}" application="InShop" version="2.0" note="Export zásob do InShopu">
      <dat:dataPackItem id="ProductImportRequest" version="2.0">
        <lStk:listStockRequest version="2.0" stockVersion="2.0">
          <lStk:requestStock>
            <ftr:filter>
              <xsl:choose>
                <xsl:when test="$type = 'ByInternetFlag'"><ftr:internet>true</ftr:internet></xsl:when>
                <xsl:when test="$type = 'ByStockName'"><ftr:storage><typ:ids><xsl:value-of select="$value"/></typ:ids></ftr:storage></xsl:when>
                <xsl:when test="$type = 'ByUserFilter'"><ftr:userFilterName><xsl:value-of select="$value"/></ftr:userFilterName></xsl:when>
              </xsl:choose>
              <xsl:if test="xslExtension:IsChangeExchangeMode()">
                <ftr:lastChanges><xsl:value-of select="xslExtension:LastImportExchange('ImportProduct')"/></ftr:lastChanges>
              </xsl:if>
            </ftr:filter>
          </lStk:requestStock>
        </lStk:listStockRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
