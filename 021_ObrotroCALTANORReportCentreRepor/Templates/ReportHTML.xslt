<?xml version="1.0" encoding="utf-8"?>
<!-- HTML page of a report type's data: one table per kind of row under the data set's root, columns from the first row.
     The report types' HTML formats load it from beside their assembly under their own names (<Report>HTML.<Language>.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:param name="decimal-point-char" select="'.'"/>
  <xsl:key name="rows" match="/*/*" use="local-name()"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="local-name(/*)"/></title></head>
      <body>
        <h1><xsl:value-of select="local-name(/*)"/></h1>
        <xsl:for-each select="/*/*[generate-id() = generate-id(key('rows', local-name())[1])]">
          <xsl:variable name="columns" select="*"/>
          <h2><xsl:value-of select="local-name()"/></h2>
          <table border="1">
            <tr><xsl:for-each select="$columns"><th><xsl:value-of select="local-name()"/></th></xsl:for-each></tr>
            <xsl:for-each select="key('rows', local-name())">
              <xsl:variable name="row" select="."/>
              <tr>
                <xsl:for-each select="$columns">
                  <td><xsl:call-template name="value"><xsl:with-param name="cell" select="$row/*[local-name() = local-name(current())]"/></xsl:call-template></td>
                </xsl:for-each>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
  <!-- Numbers take the culture's decimal separator, other values stay as they are. -->
  <xsl:template name="value">
    <xsl:param name="cell"/>
    <xsl:choose>
      <xsl:when test="string(number($cell)) != 'NaN'"><xsl:value-of select="translate($cell, '.', $decimal-point-char)"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="$cell"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
