<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameWebOnlyPaid.aspx.cs" Inherits="ZALLADOR.Pages.FrameWebOnlyPaid" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hdculture" runat="server" />
        <input type="hidden" id="hdcurrentsymbol" runat="server" />
        <input type="hidden" id="hddetail" runat="server" />
        <input type="hidden" id="hdamount" runat="server" />
        <input type="hidden" id="hdfacturaid" runat="server" />
        <input type="hidden" id="hdfuncionid" runat="server" />
    </form>
</body>
</html>
