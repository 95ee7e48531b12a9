<?xml version="1.0" encoding="utf-8"?>
<!-- Money S3's stock export (E_ZAS, Zasoby.xml) as the shop's catalogue: a product base (by the card's abbreviation),
     its name and a product (its ID kept against the card and its storeroom) per stock item. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/MoneyData">
    <CATALOGUE>
      <xsl:for-each select="SeznamZasoba/Zasoba">
        <PRODUCTBASE CatalogueNumber="{KmKarta/Zkrat}"/>
        <PRODUCTTEXTS CatalogueNumber="{KmKarta/Zkrat}" Name="{KmKarta/Popis}"/>
        <PRODUCT UniqueID="{x:CreateProductInShopID(KmKarta/GUID, Sklad/GUID)}" CatalogueNumber="{KmKarta/Zkrat}" AmountInStore="{StavZasoby/Zasoba}"/>
      </xsl:for-each>
    </CATALOGUE>
  </xsl:template>
</xsl:stylesheet>
