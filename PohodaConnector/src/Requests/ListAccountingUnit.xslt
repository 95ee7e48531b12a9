<?xml version="1.0" encoding="utf-8"?>
<!-- Request of the Pohoda connector for the list of the accounting units (the setup offers them to choose from). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xslExtension="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd" xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  exclude-result-prefixes="xslExtension">
  <xsl:output method="xml" encoding="windows-1250" indent="yes"/>
  <xsl:template match="/">
    <dat:dataPack id="ListAccountingUnit" ico="{xslExtension:GetIco()}" application="InShop" version="2.0" note="Seznam účetních jednotek">
      <dat:dataPackItem id="ListAccountingUnit" version="2.0">
        <lst:listAccountingUnitRequest version="2.0"/>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
