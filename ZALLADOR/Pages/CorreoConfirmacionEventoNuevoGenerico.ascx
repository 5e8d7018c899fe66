<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/CorreoConfirmacionEventoNuevoGenerico.ascx.cs" Inherits="ZALLADOR.Pages.CorreoConfirmacionEventoNuevoGenerico" %>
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
