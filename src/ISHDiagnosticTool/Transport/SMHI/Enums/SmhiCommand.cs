namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// SMHI Command.
    /// </summary>
    public enum SmhiCommand : byte
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Get device version.
        /// </summary>
        GetVersion,

        /// <summary>
        /// Reset device.
        /// </summary>
        IshReset,

        /// <summary>
        /// Self-test.
        /// </summary>
        SelfTest,

        /// <summary>
        /// Get sensor configuration.
        /// </summary>
        GetSensorConf,

        /// <summary>
        /// Set sensor configuration.
        /// </summary>
        SetSensorConf,

        /// <summary>
        /// Restore sensor configuration from ROM.
        /// </summary>
        RestoreSensorConfig,

        /// <summary>
        /// Get exceptions.
        /// </summary>
        GetExceptions,

        /// <summary>
        /// Get device time.
        /// </summary>
        GetTime,

        /// <summary>
        /// Get sensor property value.
        /// </summary>
        GetSensorPropValue,

        /// <summary>
        /// Set sensor property value.
        /// </summary>
        SetSensorPropValue,

        /// <summary>
        /// Power measure debug.
        /// </summary>
        PwrMeasureDebug,

        /// <summary>
        /// Session control.
        /// </summary>
        PnrSessionControl,

        /// <summary>
        /// PNR Preparation.
        /// </summary>
        PnrPbSetBuf,

        /// <summary>
        /// PNR post configuration.
        /// </summary>
        PnrPbGetBuf,

        /// <summary>
        /// PNR notify record published.
        /// </summary>
        PnrPbRecPublishBuf,

        /// <summary>
        /// Set I2C speed.
        /// </summary>
        SetI2CInfo,

        /// <summary>
        /// Get FDK version.
        /// </summary>
        GetFdkVersion,

        /// <summary>
        /// Get next sample.
        /// </summary>
        GetNext,

        /// <summary>
        /// Get I2C transaction.
        /// </summary>
        I2cTransaction,

        /// <summary>
        /// Exchange data.
        /// </summary>
        ExchangeData = 0x20,

        /// <summary>
        /// Get statistics.
        /// </summary>
        GetStat = 0x70,
  
        /// <summary>
        /// Reset statistics.
        /// </summary>
        ResetStat,

        /// <summary>
        /// Set power management configuration.
        /// </summary>
        PmSetConfig,

        /// <summary>
        /// Get power management current configuration
        /// </summary>
        PmGetCurConfig,

        /// <summary>
        /// Dump hyper DMA protocol layer
        /// </summary>
        DumpBullEye,

        /// <summary>
        /// Timestamp point
        /// </summary>
        SetStartTimeDebug = 0x79,

        /// <summary>
        /// Trigger sensor core
        /// </summary>
        SensorCoreDump,

        /// <summary>
        /// Hid feature statistics
        /// </summary>
        GetHidStatistics,

        /// <summary>
        /// Performance system reset
        /// </summary>
        perfsysReset,

        /// <summary>
        /// Get first two performance events
        /// </summary>
        PerfsysGet,

        /// <summary>
        /// Enable/Disable performance counter
        /// </summary>
        perfmonCtrl,

        /// <summary>
        /// Get Fixed counter values
        /// </summary>
        perfmonGetFixed,
    }
}
