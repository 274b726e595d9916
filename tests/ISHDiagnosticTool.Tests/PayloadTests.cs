using ISHDiagnosticTool.PDT.SDT.Payload;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    public class PayloadTests
    {
        [Fact]
        public void BusFlagsComeFromAdditionalValue()
        {
            // Bit 0 gives Phase and bit 1 gives Polarity; for UART, the 0x3 and 0x2 cases show bit
            // 0 gives EnableCtsRts.
            var spi = new SpiBusInfo { AddtionalValue = 0x2 };
            Assert.False(spi.Phase);
            Assert.True(spi.Polarity);
            spi.AddtionalValue = 0x1;
            Assert.True(spi.Phase);
            Assert.False(spi.Polarity);

            Assert.True(new UartBusInfo { AddtionalValue = 0x3 }.EnableCtsRts);
            Assert.False(new UartBusInfo { AddtionalValue = 0x2 }.EnableCtsRts);
        }
    }
}
