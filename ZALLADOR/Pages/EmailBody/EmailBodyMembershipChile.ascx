<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="../../src/Pages/EmailBody/EmailBodyMembershipChile.ascx.cs" Inherits="ZALLADOR.Pages.EmailBody.EmailBodyMembershipChile" %>
<%= numberOrderOriginal %>
<%= confirmacion.NombreCliente %>
<%= confirmacion.Suscripcion.GrupoSuscripcion.Nombre %>
<%= confirmacion.Suscripcion.Nombre %>
<%= confirmacion.facturaSuscripcion.Length %>
<%= confirmacion.TotalFactura %>
