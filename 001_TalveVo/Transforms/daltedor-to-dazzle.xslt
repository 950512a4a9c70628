<?xml version="1.0" encoding="utf-8"?>
<!-- Turns printed batch (Boing) items back into a DAZzle result file: one Package per Item with
     its tracking number, postage and status. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:b="http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1" exclude-result-prefixes="b">
  <xsl:output method="xml" indent="yes" omit-xml-declaration="yes" />
  <xsl:template match="/b:Print">
    <DAZzle>
      <xsl:apply-templates select="b:Item" />
    </DAZzle>
  </xsl:template>
  <xsl:template match="b:Item">
    <Package ID="{b:Identity}">
      <ReferenceID><xsl:value-of select="b:OrderID" /></ReferenceID>
      <Status><xsl:choose><xsl:when test="b:PrintResult"><xsl:value-of select="b:PrintResult" /></xsl:when><xsl:otherwise>Success</xsl:otherwise></xsl:choose></Status>
      <PIC><xsl:value-of select="b:TrackingNumber" /></PIC>
      <FinalPostage><xsl:value-of select="b:PostageCost/b:Total" /></FinalPostage>
      <PostmarkDate><xsl:value-of select="b:ActualMailingDate" /></PostmarkDate>
      <MailClass><xsl:value-of select="b:MailClass" /></MailClass>
      <WeightOz><xsl:value-of select="b:WeightOz" /></WeightOz>
      <ToName><xsl:value-of select="b:Recipient/b:AddressFields/b:FullName" /></ToName>
    </Package>
  </xsl:template>
</xsl:stylesheet>
