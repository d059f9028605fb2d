using System;
using Alnotor.Exceptions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The PlatformException catalogue (022): a factory builds the exception with its module,
    /// code, text and lifetime.
    /// </summary>
    public class PlatformExceptionTests
    {
        [Fact]
        public void CatalogueEntryCarriesCodeMessageAndLifetime()
        {
            LicensePlatformTtlException e = PlatformException.LIC.NoLicenseFilesFoundInFolders(new[] { "a", "b" });

            Assert.Equal("#LIC0110", e.FullErrorCode);
            Assert.Equal("#LIC0110: No license files found in folders: a; b.", e.Message);
            Assert.Equal(TimeSpan.FromDays(1), e.InPeriod);
        }
    }
}
