<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../../src/Pages/EmailBody/EmailBodyMembershipUSA.ascx.cs" Inherits="ZALLADOR.Pages.EmailBody.EmailBodyMembershipUSA" %>
<%= numeroorden %>
<%= confirmacion.tarjetahabiente %>
<%= NumeroTarjeta %>
<table><%= TableMemberships(Entradas, confirmacion.MembresiaAdicional) %></table>
<%= SubTotal %>
<%= ComisionMembresia %>
<%= MontoLegacy %>
<%= DonacionMonto %>
<%= Total %>
