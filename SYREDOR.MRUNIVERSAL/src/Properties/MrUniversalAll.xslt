<?xml version="1.0" encoding="utf-8"?>
<!-- Отчет об уставках всех групп: каждый элемент со вложенными - раздел, без вложенных - строка таблицы. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/*" priority="2">
    <html>
      <head><meta charset="utf-8"/><title><xsl:value-of select="DeviceTypeEltechnica"/></title></head>
      <body>
        <h2><xsl:value-of select="DeviceTypeEltechnica"/> № <xsl:value-of select="DeviceNumber"/>, версия <xsl:value-of select="DeviceVersion"/>, исполнение <xsl:value-of select="DevicePlant"/></h2>
        <xsl:apply-templates select="*[*]"/>
      </body>
    </html>
  </xsl:template>
  <xsl:template match="*[*]">
    <h3><xsl:value-of select="local-name()"/></h3>
    <table border="1">
      <xsl:for-each select="*[not(*)]">
        <tr><td><xsl:value-of select="local-name()"/></td><td><xsl:value-of select="."/></td></tr>
      </xsl:for-each>
    </table>
    <xsl:apply-templates select="*[*]"/>
  </xsl:template>
</xsl:stylesheet>
