<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/ConfirmacionSkin.aspx.cs" Inherits="ZALLADOR.Pages.ConfirmacionSkin" %>
<!DOCTYPE html>
<html lang="<%: idioma %>">
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hdskin" runat="server" />
        <p><%: numberorder %></p>
        <p><%: confirmacion.nombreEvento %></p>
        <p><%: confirmacion.FechaHora.ToString(formatoFecha) %> <%: confirmacion.FechaHora.ToString(formatoHora) %></p>
        <p><%: confirmacion.RecintoNombre %></p>
        <p><%: confirmacion.tarjetahabiente %> <%: confirmacion.MascaraTarjeta %></p>
        <% foreach (var boleto in confirmacion.boletos) { %>
        <p><%: boleto.DatosAuxiliares.SeccionNombre %> <%: boleto.PuestoFila %><%: boleto.PuestoNumero %></p>
        <% } %>
    </form>
</body>
</html>
