<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../src/Pages/SendMail.aspx.cs" Inherits="ZALLADOR.Pages.SendMail" %>
