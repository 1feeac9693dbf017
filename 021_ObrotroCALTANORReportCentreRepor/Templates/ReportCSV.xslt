<?xml version="1.0" encoding="utf-8"?>
<!-- CSV text of a report type's data: for each kind of row under the data set's root (its inline schema left out), a header line from the first row's columns,
     then a line per row; every value is quoted (numbers may carry a comma as decimal separator) and inner quotes doubled. The report types' CSV formats load it from beside their
     assembly under their own names (<Report>CSV.<Language>.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xs="http://www.w3.org/2001/XMLSchema">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:param name="decimal-point-char" select="'.'"/>
  <xsl:key name="rows" match="/*/*[not(self::xs:schema)]" use="local-name()"/>
  <xsl:template match="/">
    <xsl:for-each select="/*/*[generate-id() = generate-id(key('rows', local-name())[1])]">
      <xsl:variable name="columns" select="*"/>
      <xsl:for-each select="$columns">
        <xsl:call-template name="quote"><xsl:with-param name="text" select="local-name()"/></xsl:call-template>
        <xsl:if test="position() != last()">,</xsl:if>
      </xsl:for-each>
      <xsl:text>&#10;</xsl:text>
      <xsl:for-each select="key('rows', local-name())">
        <xsl:variable name="row" select="."/>
        <xsl:for-each select="$columns">
          <xsl:variable name="cell" select="$row/*[local-name() = local-name(current())]"/>
          <xsl:choose>
            <xsl:when test="string(number($cell)) != 'NaN'"><xsl:call-template name="quote"><xsl:with-param name="text" select="translate($cell, '.', $decimal-point-char)"/></xsl:call-template></xsl:when>
            <xsl:otherwise><xsl:call-template name="quote"><xsl:with-param name="text" select="string($cell)"/></xsl:call-template></xsl:otherwise>
          </xsl:choose>
          <xsl:if test="position() != last()">,</xsl:if>
        </xsl:for-each>
        <xsl:text>&#10;</xsl:text>
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>
  <xsl:template name="quote">
    <xsl:param name="text"/>
    <xsl:text>"</xsl:text>
    <xsl:call-template name="double-quotes"><xsl:with-param name="text" select="$text"/></xsl:call-template>
    <xsl:text>"</xsl:text>
  </xsl:template>
  <xsl:template name="double-quotes">
    <xsl:param name="text"/>
    <xsl:choose>
      <xsl:when test="contains($text, '&quot;')">
        <xsl:value-of select="substring-before($text, '&quot;')"/><xsl:text>""</xsl:text>
        <xsl:call-template name="double-quotes"><xsl:with-param name="text" select="substring-after($text, '&quot;')"/></xsl:call-template>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
