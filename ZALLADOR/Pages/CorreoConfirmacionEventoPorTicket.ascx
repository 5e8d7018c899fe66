<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/CorreoConfirmacionEventoPorTicket.ascx.cs" Inherits="ZALLADOR.Pages.CorreoConfirmacionEventoPorTicket" %>
<asp:Image ID="QrCodePdf" runat="server" />
<asp:Label ID="lblwhen" runat="server" />
<asp:Label ID="lblwhere" runat="server" />
<asp:Label ID="lblwhere2" runat="server" />
<asp:Label ID="lblwhere3" runat="server" />
