<?xml version="1.0" encoding="utf-8"?>
<!-- The external shop's export of its customers (Adresar.xml: /customers/customer with name, email, street and phone,
     each an attribute or a child element) as the shop's customers: the account by its e-mail (its unique ID and user
     name) with the first name and surname of the name; each customer is counted as transferred (the run page's
     numbers). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="xslExtension" exclude-result-prefixes="x">
  <xsl:template match="/">
    <CUSTOMERS>
      <xsl:for-each select="/customers/customer">
        <xsl:variable name="email" select="string((@email | email)[1])"/>
        <xsl:variable name="name" select="string((@name | name)[1])"/>
        <xsl:if test="x:CreateTransferRecord($email, $email, $name, '', 'Success')"/>
        <CUSTOMER UniqueID="{$email}" Username="{$email}" FirstName="{x:GetFirstName($name)}" Surname="{x:GetSurname($name)}"/>
      </xsl:for-each>
    </CUSTOMERS>
  </xsl:template>
</xsl:stylesheet>
