<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameWebPaidChase.aspx.cs" Inherits="ZALLADOR.Pages.FrameWebPaidChase" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hdculture" runat="server" />
        <input type="hidden" id="hdcurrentsymbol" runat="server" />
        <input type="hidden" id="hdconsumidor" runat="server" />
        <input type="hidden" id="hddetail" runat="server" />
        <input type="hidden" id="hdTaquilla" runat="server" />
        <input type="hidden" id="hdamount" runat="server" />
        <input type="hidden" id="hdtipopago" runat="server" />
        <input type="hidden" id="hdsessiondevice" runat="server" />
        <input type="hidden" id="hdEventName" runat="server" />
        <input type="hidden" id="hdskin" runat="server" />
    </form>
</body>
</html>
