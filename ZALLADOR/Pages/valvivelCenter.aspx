<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/valvivelCenter.aspx.cs" Inherits="ZALLADOR.Pages.valvivelCenter" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
