using System;
using Alnotor.PluginInterop;
using Alnotor.PluginInterop.Rfid;
using Com.Alnotor.Plugin;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 032's plug-in bridge as a client and a plug-in service use it: the client's invoker talks to the
    /// service's Binder through a Proxy (what IPluginInteropStub.AsInterface gives for a binder of another
    /// process), the call and the result travel as JSON in Parcels of the Mono.Android stand-in.
    /// </summary>
    public class PluginInteropTests
    {
        public class CashRegisterService
        {
            public StdResult Deposit(int sum, string comment) => StdResult.CreateBoolResult(true, comment + ":" + (sum * 2));
            public StdResult Beep() => throw new InvalidOperationException("no device");
            public StdResult Open(DayOfWeek day) => StdResult.CreateBoolResult(true, day.ToString());
        }

        static ClientPluginInvoker Connect(object serviceObject) =>
            new ClientPluginInvoker(new IPluginInteropStub.Proxy(new ServicePluginInvoker(serviceObject)));

        [Fact]
        public void CallIsCarriedOutByTheServiceAndItsResultReadBack()
        {
            StdResult result = Connect(new CashRegisterService()).InvokeFunc("Deposit", 21, "cash");

            Assert.True(result.GetAt<bool>(0));
            Assert.Equal("cash:42", result.GetAt<string>(1));
        }

        [Fact]
        public void EnumParameterReachesTheServiceMethod()
        {
            StdResult result = Connect(new CashRegisterService()).InvokeFunc("Open", DayOfWeek.Friday);

            Assert.True(result.GetAt<bool>(0));
            Assert.Equal("Friday", result.GetAt<string>(1));
        }

        [Fact]
        public void FailedOrUnknownServiceMethodComesBackAsFalse()
        {
            var client = Connect(new CashRegisterService());

            Assert.False(client.InvokeFunc("Beep", isSilent: true).GetAt<bool>(0));
            Assert.False(client.InvokeFunc("Deposit", "not a number", "cash", isSilent: true).GetAt<bool>(0));
            Assert.False(client.InvokeFunc("Refund", isSilent: true).GetAt<bool>(0));
        }

        [Fact]
        public void MessageReadsTheBridgeTypesAndNoOtherNamedType()
        {
            var sent = new RfidServiceReadCommand { Banks = new[] { new RfidServiceReadBank { BankId = RfidServiceBankId.TID } } };
            var read = (RfidServiceReadCommand)ObjectSerializer.Deserialize(ObjectSerializer.Serialize(sent));

            Assert.Equal(RfidServiceBankId.TID, read.Banks[0].BankId);
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => ObjectSerializer.Deserialize("{\"$type\":\"System.Text.StringBuilder, mscorlib\"}"));
        }
    }
}
