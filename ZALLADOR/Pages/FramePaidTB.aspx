<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FramePaidTB.aspx.cs" Inherits="ZALLADOR.Pages.FramePaidTB" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hdurl" runat="server" />
        <input type="hidden" id="hdtoken" runat="server" />
        <input type="text" id="txtmessage" runat="server" />
    </form>
</body>
</html>
