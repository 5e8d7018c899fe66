<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/CorreoConfirmacionEventoNuevo.ascx.cs" Inherits="ZALLADOR.Pages.CorreoConfirmacionEventoNuevo" %>
<div>
<asp:Label ID="idioma" runat="server" />
<asp:Label ID="eventoid" runat="server" />
<asp:Label ID="nombreFundacionOrg" runat="server" />
<asp:Label ID="eticketmessage" runat="server" />
<asp:Label ID="ordenLabel" runat="server" />
<asp:Image ID="QrCodePdf" runat="server" />
<asp:Label ID="tituloLabel" runat="server" />
<asp:Label ID="puestosLabel" runat="server" />
<asp:Label ID="lblwhen" runat="server" />
<asp:Label ID="lblwhen2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblwhere" runat="server" />
<asp:Label ID="lblwhere2" runat="server" />
<asp:Label ID="lblwhere3" runat="server" />
<%= BodyMessage %>
<table>
<% foreach (var entrada in Entradas) { %><tr><td><%= entrada.Tipo %></td><td><%= entrada.Cantidad %></td><td><%= entrada.PrecioBase %></td><td><%= entrada.PrecioFinal %></td></tr>
<% } %></table>
<%= SubTotal %>
<%= Comision %>
<%= Total %>
<%= TarjetaHabiente %>
<%= Google %>
<%= BodyCentralMessage %>
<%= BodyWarningMessage %>
<%= BodyTicketFooter %>
<%= BodyTerminalFooter %>
<%= BodyClientFooter %>
</div>
