<%@ Application Inherits="Alnotor.ZalvaVik.Printing.Global" Language="C#" %>
