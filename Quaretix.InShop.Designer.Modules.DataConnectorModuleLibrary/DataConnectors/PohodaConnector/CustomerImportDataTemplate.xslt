<?xml version="1.0" encoding="utf-8"?>
<!-- Pohoda's address book as the shop's customers: the account (its ID kept against the address, the e-mail as its
     user name) with the name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension"
  xmlns:adb="http://www.stormware.cz/schema/version_2/addressbook.xsd" xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="x adb typ">
  <xsl:template match="/">
    <CUSTOMERS>
      <xsl:for-each select="//adb:addressbookHeader">
        <CUSTOMER UniqueID="{x:TranslateExternalID(adb:id, 'Customers', '')}" Username="{adb:email}" Name="{x:GetSafeCustomerName('', adb:identity/typ:address/typ:name)}"/>
      </xsl:for-each>
    </CUSTOMERS>
  </xsl:template>
</xsl:stylesheet>
