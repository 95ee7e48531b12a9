<?xml version="1.0" encoding="utf-8"?>
<!-- Request of the Pohoda connector for the address book entries to import into the shop as customers, only the
     changes since the last import in the changes-only modes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xslExtension="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd" xmlns:lAdb="http://www.stormware.cz/schema/version_2/list_addBook.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd" exclude-result-prefixes="xslExtension">
  <xsl:output method="xml" encoding="windows-1250" indent="yes"/>
  <xsl:template match="/">
    <dat:dataPack id="CustomerImportRequest" ico="{xslExtension:GetIco()}" application="InShop" version="2.0" note="Export adresáře do InShopu">
      <dat:dataPackItem id="CustomerImportRequest" version="2.0">
        <lAdb:listAddressBookRequest version="2.0" addressBookVersion="2.0">
          <lAdb:requestAddressBook>
            <xsl:if test="xslExtension:IsChangeExchangeMode()">
              <ftr:filter><ftr:lastChanges><xsl:value-of select="xslExtension:LastImportExchange('ImportCustomer')"/></ftr:lastChanges></ftr:filter>
            </xsl:if>
          </lAdb:requestAddressBook>
        </lAdb:listAddressBookRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
