<%@ WebHandler Language="C#" CodeBehind="GenerarArchivosChile.cs" Class="ZALLADOR.ApiHandlers.GenerarArchivosChile" %>
