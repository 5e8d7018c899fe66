<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameMapasWeb.aspx.cs" Inherits="ZALLADOR.Pages.FrameMapasWeb" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
    <input type="hidden" id="hdfunctionid" runat="server" />
    <input type="hidden" id="hdcurrency" runat="server" />
    <input type="hidden" id="hddistribucionid" runat="server" />
    <input type="hidden" id="hdtiposEntrada" runat="server" />
    <input type="hidden" id="cantidadMaxima" runat="server" />
    <input type="hidden" id="hduserid" runat="server" />
    <input type="hidden" id="hdmapid" runat="server" />
    <input type="hidden" id="hdtaquilla" runat="server" />
    <input type="hidden" id="hdetapaid" runat="server" />
    <input type="hidden" id="hdculture" runat="server" />
</body>
</html>
