<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameWebSeats.aspx.cs" Inherits="ZALLADOR.Pages.FrameWebSeats" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
    <input type="hidden" id="hdfunctionid" runat="server" />
    <input type="hidden" id="hdtaquilla" runat="server" />
    <input type="hidden" id="hdcurrency" runat="server" />
    <input type="hidden" id="hddistribucionid" runat="server" />
    <input type="hidden" id="hdtiposEntrada" runat="server" />
    <input type="hidden" id="cantidadMaxima" runat="server" />
    <input type="hidden" id="hdseparatordecimal" runat="server" />
    <input type="hidden" id="hdseparator" runat="server" />
    <input type="hidden" id="hdskin" runat="server" />
</body>
</html>
