<?xml version="1.0" encoding="utf-8"?>
<!-- One article of Money S5's e-shop view (S5JET_SCS5_ViewArtikly) as the shop's product and its base (by catalogue
     number). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/Table">
    <PRODUCT UniqueID="{x:TranslateExternalID(Columns/Column[@Name='GUIArtikl']/@Value, 'Products', '')}" CatalogueNumber="{Columns/Column[@Name='Kod']/@Value}" Name="{Columns/Column[@Name='Nazev']/@Value}"/>
  </xsl:template>
</xsl:stylesheet>
