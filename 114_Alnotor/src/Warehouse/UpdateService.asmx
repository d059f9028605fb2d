<%@ WebService Language="C#" Class="Alnotor.Warehouse.UpdateService, Alnotor.ZalvaVik.DataService" %>
