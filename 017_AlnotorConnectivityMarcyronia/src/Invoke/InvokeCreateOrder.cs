/*
 * Orders codes: an order document is built from the arguments, requested from the service, stored
 * locally as New with the current time, and its identifier is returned as DocID. With CheckOrder
 * set, the order status is then polled until it settles. A decline or repeated lookup failures
 * become exceptions, while the stored order remains.
 */
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using System;
using System.Threading;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ЗаказатьМарки")]
    class InvokeCreateOrder : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного заказа")]
        public string OrderId { get; set; }

        [InvokeProperty(Name = "Status", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Статус созданного заказа, проверка осуществляется при указании параметра 'CheckOrder' в параметрах вызова")]
        public string Status { get; set; }

        

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            var checkActiveOrders = args.GetBool("CheckActiveOrders");
            var isNeedToCheckOrder = args.GetBool("CheckOrder");

            // With CheckActiveOrders set, 100 or more active orders stop the call before any order
            // is built or sent.
            if (checkActiveOrders && MarcyroniaConnector.Service.GetActiveOrdersCount() >= 100)
                throw new Exception("Превышено число допустимых активных заказов. Допустимо: 100");

            var order = MarcyroniaConnector.DocumentConverter.CreateOrderDtoDocument(args);
            MarcyroniaConnector.Service.RequestCIS(order);

            // Status and date are set only after RequestCIS returns; if it throws, nothing is
            // stored.
            order.OrderStatus = OrderStatus.New;
            order.OrderDate = DateTime.Now;
            MarcyroniaConnector.Storage.UpdateCISRequest(order);
            
            OrderId = order.OrderId;

            if (isNeedToCheckOrder)
            {
                // Counts failed lookups over the whole poll and is never reset. The first two
                // failures retry and the third throws; e.g. failures on polls 1, 4 and 6 end the
                // call after the sixth poll.
                var countTry = 1;
                OrderSummaryInfo resultOrderInfo;
                while (true)
                {
                    // Every poll, the first included, waits 5 seconds before asking, so three
                    // straight failures take at least 15 seconds.
                    Thread.Sleep(5000);

                    resultOrderInfo = null;
                    try
                    {
                        // A MarcyroniaException is swallowed and counted like a null reply; other
                        // exceptions end the call.
                        resultOrderInfo = MarcyroniaConnector.Service.GetOrder(OrderId);
                    }
                    catch (MarcyroniaException)
                    {
                    }
                    if (resultOrderInfo == null)
                    {
                        if (countTry < 3)
                        {
                            countTry++;
                            continue;
                        }
                        throw new Exception("Статус заказа не определен. Заказ: " + OrderId + ".");
                    }
                    else
                    {
                        switch (resultOrderInfo.OrderStatus)
                        {
                            // New and InProcess keep polling, with no attempt limit.
                            case OrderSummaryInfoOrderStatus.New:
                                continue;
                            case OrderSummaryInfoOrderStatus.InProcess:
                                continue;
                            case OrderSummaryInfoOrderStatus.Declined:
                                // Appends the GTIN of each buffer with DONE status to the decline
                                // message.
                                var resultBufferMessage = "";
                                if (resultOrderInfo.Buffers != null)
                                {
                                    foreach (var resultBuffer in resultOrderInfo.Buffers)
                                    {
                                        if (resultBuffer.BufferStatus == BufferInfoBufferStatus.DONE)
                                        {
                                            resultBufferMessage += "GTIN: " + resultBuffer.Gtin + ".";
                                        }
                                    }
                                }
                                // The service's decline reason, when present, replaces the generic
                                // text.
                                if (!String.IsNullOrEmpty(resultOrderInfo.DeclineReason))
                                {
                                    throw new Exception($"{resultOrderInfo.DeclineReason}. Заказ: {OrderId}.{resultBufferMessage}");
                                }
                                throw new Exception("Заказ марок отклонен. Заказ: " + OrderId + "." + resultBufferMessage);
                            case OrderSummaryInfoOrderStatus.Approved:
                            case OrderSummaryInfoOrderStatus.Ready:
                            case OrderSummaryInfoOrderStatus.Completed:
                                Status = "ОК";
                                break;
                        }
                        // Any status not handled above also ends polling, leaving Status unset.
                        break;
                    }

                }
            }
        }
    }
}
