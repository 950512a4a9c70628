<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a DAZzle print file into a batch (Boing) document: one Item per Package. Each item is
     marked with the dazzle translation, so its postback is written back as DAZzle. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1">
  <xsl:output method="xml" indent="yes" omit-xml-declaration="yes" />
  <xsl:template match="/DAZzle">
    <Print>
      <Configuration>
        <xsl:if test="@OutputFile">
          <ResultFile><xsl:value-of select="@OutputFile" /></ResultFile>
        </xsl:if>
      </Configuration>
      <Layout />
      <xsl:apply-templates select="Package" />
    </Print>
  </xsl:template>
  <xsl:template match="Package">
    <Item>
      <OrderID><xsl:value-of select="ReferenceID" /></OrderID>
      <xsl:if test="OrderDate"><OrderDate><xsl:value-of select="OrderDate" /></OrderDate></xsl:if>
      <Identity><xsl:value-of select="@ID" /></Identity>
      <ShippingProfile><Translation>dazzle</Translation></ShippingProfile>
      <Recipient>
        <AddressFields>
          <FullName><xsl:value-of select="ToName" /></FullName>
          <xsl:if test="ToCompany"><Company><xsl:value-of select="ToCompany" /></Company></xsl:if>
          <Address1><xsl:value-of select="ToAddress1" /></Address1>
          <xsl:if test="ToAddress2"><Address2><xsl:value-of select="ToAddress2" /></Address2></xsl:if>
          <City><xsl:value-of select="ToCity" /></City>
          <xsl:choose>
            <xsl:when test="ToCountry and ToCountry != 'US' and ToCountry != 'USA' and ToCountry != 'United States'">
              <Province><xsl:value-of select="ToState" /></Province>
              <PostalCode><xsl:value-of select="ToPostalCode" /></PostalCode>
              <Country><xsl:value-of select="ToCountry" /></Country>
            </xsl:when>
            <xsl:otherwise>
              <State><xsl:value-of select="ToState" /></State>
              <ZIP><xsl:value-of select="ToPostalCode" /></ZIP>
            </xsl:otherwise>
          </xsl:choose>
          <xsl:if test="ToEMail"><OrderedEmailAddresses><Address><xsl:value-of select="ToEMail" /></Address></OrderedEmailAddresses></xsl:if>
          <xsl:if test="ToPhone"><OrderedPhoneNumbers><Number><xsl:value-of select="ToPhone" /></Number></OrderedPhoneNumbers></xsl:if>
        </AddressFields>
      </Recipient>
      <MailClass><xsl:value-of select="translate(MailClass, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ_', 'abcdefghijklmnopqrstuvwxyz ')" /></MailClass>
      <WeightOz><xsl:value-of select="WeightOz" /></WeightOz>
    </Item>
  </xsl:template>
</xsl:stylesheet>
