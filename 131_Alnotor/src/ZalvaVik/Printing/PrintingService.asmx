<%@ WebService Language="C#" Class="Alnotor.ZalvaVik.Printing.PrintingService" %>
