<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/mapasWep2.aspx.cs" Inherits="ZALLADOR.Pages.mapasWep2" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
