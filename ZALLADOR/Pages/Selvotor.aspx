<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/Selvotor.aspx.cs" Inherits="ZALLADOR.Pages.Selvotor" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
