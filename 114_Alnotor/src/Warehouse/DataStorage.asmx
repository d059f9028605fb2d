<%@ WebService Language="C#" Class="Alnotor.Warehouse.DataStorage" %>
