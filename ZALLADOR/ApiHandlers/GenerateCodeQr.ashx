<%@ WebHandler Language="C#" CodeBehind="GenerateCodeQr.ashx.cs" Class="ZALLADOR.ApiHandlers.GenerateCodeQr" %>
