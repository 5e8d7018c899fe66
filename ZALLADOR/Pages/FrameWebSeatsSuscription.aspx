<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameWebSeatsSuscription.aspx.cs" Inherits="ZALLADOR.Pages.FrameWebSeatsSuscription" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
    <input type="hidden" id="hdsuscription" runat="server" />
    <input type="hidden" id="hdcurrency" runat="server" />
    <input type="hidden" id="cantidadMaxima" runat="server" />
</body>
</html>
