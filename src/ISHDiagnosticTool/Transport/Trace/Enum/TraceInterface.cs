namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Trace interface.
    /// </summary>
    public enum TraceInterface : byte
    {
        /// <summary>
        /// HECI.
        /// </summary>
        Heci = 0x01,

        /// <summary>
        /// I2C.
        /// </summary>
        I2c = 0x02,

        /// <summary>
        /// Low priority kernel.
        /// </summary>
        Lpk = 0x04,

        /// <summary>
        /// UART.
        /// </summary>
        Uart = 0x08,

        /// <summary>
        /// SPI.
        /// </summary>
        Spi = 0x10,

        /// <summary>
        /// DTF.
        /// </summary>
        Dtf = 0x20,

        /// <summary>
        /// DMA.
        /// </summary>
        Dma = 0x80
    }
}
