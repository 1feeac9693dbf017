<?xml version="1.0" encoding="utf-8"?>
<!-- HTML page of a report type's data: the chart that the report type draws beside the page, then one table per kind of row under
     the data set's root (its inline schema left out), columns from the first row.
     The report types' HTML formats load it from beside their assembly under their own names (<Report>HTML.<Language>.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xs="http://www.w3.org/2001/XMLSchema" exclude-result-prefixes="xs">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:param name="decimal-point-char" select="'.'"/>
  <xsl:key name="rows" match="/*/*[not(self::xs:schema)]" use="local-name()"/>
  <xsl:template match="/">
    <html>
      <head><title><xsl:value-of select="local-name(/*)"/></title></head>
      <body>
        <h1><xsl:value-of select="local-name(/*)"/></h1>
        <!-- The chart files, by the data set's root element, under the names that each report type's HTML format writes them. -->
        <xsl:choose>
          <xsl:when test="local-name(/*) = 'alerts-output'"><img src="Alerts1.png"/><img src="Alerts2.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'server-availability-output'"><img src="ServerAvailability.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'connections-report-output'"><img src="SessionsReport.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'client-type-output'"><img src="ClientType.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'application-availability-output'"><img src="ApplicationAvailability.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'disconnected-sessions-report-output'"><img src="DisconnectedSessionsReport.png"/></xsl:when>
          <xsl:when test="local-name(/*) = 'application-usage-output'"><img src="ApplicationUsage.png"/></xsl:when>
        </xsl:choose>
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
