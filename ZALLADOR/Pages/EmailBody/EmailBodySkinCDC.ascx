<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../../src/Pages/EmailBody/EmailBodySkinCDC.ascx.cs" Inherits="ZALLADOR.Pages.EmailBody.EmailBodySkinCDC" %>
<%= numeroorden %>
<%= confirmacion.nombreEvento %>
<%= confirmacion.FechaHora %>
<%= direccion %>
<%= confirmacion.tarjetahabiente %>
<%= NumeroTarjeta %>
<table><%= TableTickets(Entradas) %></table>
<table><%= TableTicketsSimple(EntradaDetalladas) %></table>
<%= SubTotal %>
<%= DonacionMonto %>
<%= Total %>
<asp:Image ID="QrCodePdf" runat="server" />
