<%@ WebService Language="C#" Class="Alnotor.Warehouse.DataStorage, Alnotor.ZalvaVik.DataService" %>
