using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// StockTaking (028) references WPF, which Mono lacks, so its numeration policy runs in a domain of its own, as in
    /// ExcelTests: a number is zero-padded to the policy's digits between its prefix and postfix.
    /// </summary>
    public class StockTakingTests
    {
        public class Runner : MarshalByRefObject
        {
            public string Format(string prefix, string postfix, int digits, int number)
            {
                var policy = new Alnotor.StockTaking.NumerationPolicy { Prefix = prefix, Postfix = postfix, DigitsCount = (byte)digits };
                return policy.FormatNumber(number);
            }
        }

        [Fact]
        public void NumerationPolicyPadsTheNumberBetweenPrefixAndPostfix()
        {
            AppDomain domain = AppDomain.CreateDomain("stocktaking", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                Assert.Equal("ИНВ-0000042/А", runner.Format("ИНВ-", "/А", 7, 42));
                // A number longer than the digits is not cut; no digits: the number as it is.
                Assert.Equal("N123456", runner.Format("N", "", 3, 123456));
                Assert.Equal("42", runner.Format("", "", 0, 42));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
