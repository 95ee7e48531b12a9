<?xml version="1.0" encoding="utf-8"?>
<!-- Money S3's address book (E_ADR, Adresar.xml) as the shop's customers: the account (its ID kept against the firm,
     the e-mail as its user name) with the name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/MoneyData">
    <CUSTOMERS>
      <xsl:for-each select="SeznamFirem/Firma">
        <CUSTOMER UniqueID="{x:TranslateExternalID(GUID, 'Customers', '')}" Username="{EMail}" Name="{Nazev}"/>
      </xsl:for-each>
    </CUSTOMERS>
  </xsl:template>
</xsl:stylesheet>
