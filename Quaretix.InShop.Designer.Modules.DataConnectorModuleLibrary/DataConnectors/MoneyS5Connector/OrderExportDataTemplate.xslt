<?xml version="1.0" encoding="utf-8"?>
<!-- One order of the shop as a received order of Money S5 (table ObjednavkaPrijata): its ID kept against the order,
     its number, the e-shop and the pair of delivery and payment of the e-shop view (by the mapping of the shop's
     delivery and payment methods). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="ORDER">
    <Table Name="ObjednavkaPrijata">
      <Command>INSERT INTO ObjednavkaPrijata (ID, Cislo, Obchod_ID, DopravaPlatba_ID) VALUES (@ID, @Cislo, @Obchod, @DopravaPlatba)</Command>
      <Rows>
        <Columns Name="r">
          <Column Name="ID" Value="{x:TranslateInShopIDAsNewID(@UniqueID, 'Orders')}"/>
          <Column Name="Cislo" Value="{@OrderNumber}"/>
          <Column Name="Obchod" Value="{x:GetGUIDeShop()}"/>
          <Column Name="DopravaPlatba" Value="{x:TranslateDeliveryPayment(@IDDeliveryMethod, @IDPaymentMethod)}"/>
        </Columns>
      </Rows>
    </Table>
  </xsl:template>
</xsl:stylesheet>
