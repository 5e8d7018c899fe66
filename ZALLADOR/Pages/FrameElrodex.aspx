<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/FrameElrodex.aspx.cs" Inherits="ZALLADOR.Pages.FrameElrodex" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
