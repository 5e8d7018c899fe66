<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/Colony.aspx.cs" Inherits="ZALLADOR.Pages.Colony" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
