/*
 * Status codes the tool reports, each given an explicit number so the values stay fixed if members
 * are reordered or added. Besides StatusOk, the shown code does not return any of them.
 * SystemInformation.GetISHStatus returns StatusOk and no other member.
 */
namespace ISHDiagnosticTool.Common.Enums
{
    /// <summary>
    /// Status.
    /// </summary>
    public enum ISHStatus
    {
        /// <summary>
        /// Values 0 to 4 form a small low range.
        /// </summary>
        StatusOk = 0,
        UnsupportedCommand = 1,
        StatusSmhiFailure = 2,
        StatusSmhiWip = 3,
        StatusSmhiInvalidParam = 4,
        /// <summary>
        /// The error range starts at 0x2000 and rises by one per member up to InvalidPdt at 0x2023.
        /// A new code added after InvalidPdt would therefore take 0x2024.
        /// </summary>
        StatusGeneralError = 0x2000,
        StatusLocateDeviceError = 0x2001,
        StatusMemoryAccessError = 0x2002,
        StatusWriteRegisterError = 0x2003,
        StatusMemoryAllocationError = 0x2004,
        StatusBufferOverEflowError = 0x2005,
        StatusNotEnoughMemory = 0x2006,
        StatusMsgTransmissionError = 0x2007,
        StatusVersionMismatch = 0x2008,
        StatusUnexpectedInterruptReason = 0x2009,
        StatusTimeoutError = 0x200A,
        StatusUnexpectedResponse = 0x200B,
        StatusUnknownMessage = 0x200C,
        StatusCannotFoundHostClient = 0x200D,
        StatusCannotFoundIshClient = 0x200E,
        StatusClientAlreadyConnected = 0x200F,
        StatusNoFreeConnection = 0x2010,
        StatusIllegalParameter = 0x2011,
        StatusFlow_ControlError = 0x2012,
        StatusNoMessage = 0x2013,
        StatusBufferTooLarge = 0x2014,
        StatusBufferTooSmall = 0x2015,
        StatusBufferNotEmpty = 0x2016,
        StatusDeviceAccessError = 0x2017,
        InvalidCmdLineArgument = 0x2018,
        StatusFileIoError = 0x2019,
        InvalidPdtFileLength = 0x201a,
        InvalidPdtFileExtension = 0x201b,
        DriverVersionGeneralFailure = 0x201c,
        UnsuppotedOs = 0x201d,
        RunAsAdmin = 0x201e,
        InvalidLuid = 0x201f,
        GetDeviceIdError = 0x2020,
        StatusInitPmxFailure = 0x2021,
        TestFailed = 0x2022,
        InvalidPdt = 0x2023
    }
}
