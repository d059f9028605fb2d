<%@ Application Inherits="Alnotor.Warehouse.Global" Language="C#" %>
