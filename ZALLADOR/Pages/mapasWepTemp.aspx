<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/mapasWepTemp.aspx.cs" Inherits="ZALLADOR.Pages.mapasWepTemp" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
