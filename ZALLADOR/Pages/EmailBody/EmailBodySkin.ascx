<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../../src/Pages/EmailBody/EmailBodySkin.ascx.cs" Inherits="ZALLADOR.Pages.EmailBody.EmailBodySkin" %>
<%= numeroorden %>
<%= confirmacion.nombreEvento %>
<%= confirmacion.FechaHora %>
<%= direccion %>
<%= confirmacion.tarjetahabiente %>
<%= NumeroTarjeta %>
<table><%= TableTickets(Entradas) %></table>
<table><%= TableTicketsSimple(EntradaDetalladas) %></table>
<%= SubTotal %>
<%= Comision %>
<%= DonacionMonto %>
<%= Total %>
<asp:Image ID="QrCodePdf" runat="server" />
