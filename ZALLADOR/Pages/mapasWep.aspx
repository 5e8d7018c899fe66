<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/mapasWep.aspx.cs" Inherits="ZALLADOR.Pages.mapasWep" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
