<?xml version="1.0" encoding="utf-8"?>
<!-- One customer of Money S5's e-shop view (S5JET_SCS5_ViewZakaznici) as the shop's account (the e-mail as its user
     name). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/Table">
    <CUSTOMER UniqueID="{x:TranslateExternalID(Columns/Column[@Name='GUIZakaznik']/@Value, 'Customers', '')}" Username="{Columns/Column[@Name='Email']/@Value}" Name="{Columns/Column[@Name='Nazev']/@Value}"/>
  </xsl:template>
</xsl:stylesheet>
