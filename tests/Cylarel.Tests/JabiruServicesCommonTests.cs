namespace Cylarel.Tests
{
    using Cylarel.Jabiru.Services.Common;
    using Xunit;

    public class JabiruServicesCommonTests
    {
        [Fact]
        public void NewSecurityFaultCarriesThePermissionDeniedMessage()
        {
            Assert.Equal("Permission denied: you are not allowed to perform the requested action.", new SecurityFault().Message);
        }
    }
}
