<%@ WebService Language="C#" Class="Alnotor.Warehouse.UpdateService" %>
