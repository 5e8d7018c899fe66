<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/CorreoConfirmacionEventoGratuito.ascx.cs" Inherits="ZALLADOR.Pages.CorreoConfirmacionEventoGratuito" %>
<asp:Label ID="idioma" runat="server" />
<asp:Label ID="eventoid" runat="server" />
<asp:Label ID="eticketmessage" runat="server" />
<asp:Image ID="eventoImagen" runat="server" />
<asp:Label ID="tituloLabel" runat="server" />
<asp:Label ID="funcionFechaLabel" runat="server" />
<asp:Label ID="funcionHoraLabel" runat="server" />
<asp:Label ID="recintoLabel" runat="server" />
<asp:Label ID="QtyTickets" runat="server" />
<asp:Label ID="puestosLabel" runat="server" />
<asp:Label ID="ordenLabel" runat="server" />
<asp:Image ID="QrCodePdf" runat="server" />
