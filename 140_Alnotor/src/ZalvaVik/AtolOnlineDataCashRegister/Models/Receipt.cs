// The receipt of a CheckCloseRequest (client, company, positions, payments, total), in no part: written from
// CheckCloseRequest and the register, its callers, as Correction holds a correction's.
using System.Collections.Generic;
using System.Linq;
using ZalvaVik.AtolOnlineDataCashRegister.Interfaces;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class Receipt : IPaymentContainer
    {
        public Receipt(AtolOnline settings, OpenCheckParameters clientInfo)
        {
            Client = new Client(settings, clientInfo);
            Company = new Company(settings);
        }

        [JsonProperty("client", Required = Required.Always)]
        public Client Client { get; private set; }
        [JsonProperty("company", Required = Required.Always)]
        public Company Company { get; private set; }
        [JsonProperty("items", Required = Required.Always)]
        public List<ProductBase> Items { get; } = new List<ProductBase>();
        [JsonProperty("payments", Required = Required.Always)]
        public List<Payment> Payments { get; } = new List<Payment>();
        [JsonProperty("total", Required = Required.Always)]
        public decimal Total => Items.Sum(item => item.Sum);

        public void AddProduct(ProductBase product) => Items.Add(product);

        public void AddPayment(Payment payment) => Payments.Add(payment);
    }
}
