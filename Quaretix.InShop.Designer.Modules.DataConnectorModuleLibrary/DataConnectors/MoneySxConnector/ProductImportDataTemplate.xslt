<?xml version="1.0" encoding="utf-8"?>
<!-- One article of Money S4/S5's e-shop view (CSW_EObchod_Artikl) as the shop's product and its base (by catalogue
     number, the article's code). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/Table">
    <PRODUCT UniqueID="{x:TranslateExternalID(Columns/Column[@Name='ID']/@Value, 'Products', '')}" CatalogueNumber="{Columns/Column[@Name='Kod']/@Value}" Name="{Columns/Column[@Name='Nazev']/@Value}"/>
  </xsl:template>
</xsl:stylesheet>
