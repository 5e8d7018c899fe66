<%@ WebHandler Language="C#" CodeBehind="GenerarArchivos.cs" Class="ZALLADOR.ApiHandlers.GenerarArchivos" %>
