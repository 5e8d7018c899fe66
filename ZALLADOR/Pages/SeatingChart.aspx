<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/SeatingChart.aspx.cs" Inherits="ZALLADOR.Pages.SeatingChart" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
</body>
</html>
