using System;

namespace ISHDiagnosticTool.Transport.SMHI
{
    /// <summary>
    /// Byte sizes of the SMHI wire format. Each _SIZE constant is how far a parser moves its offset
    /// for one field, so changing one shifts every field read after it.
    /// </summary>
    public class SmhiConstant
    {
        /// <summary>
        /// Size in bytes of the default SmhiBody.Payload buffer, replaced whenever a body is
        /// deserialized.
        /// </summary>
        public const int HECI_MAX_READ_BUFFER = 4000;
        #region Common

        /// <summary>
        /// Command/response byte, has-next byte, reserved byte and status byte. SmhiHeader ignores
        /// buffers shorter than this.
        /// </summary>
        public const int SMHI_HEADER_LENGTH = 4;
        /// <summary>
        /// Four 2-byte version parts; SmhiFdkVersion derives the part size as 8 / 4 = 2.
        /// </summary>
        public const int SMHI_BODY_ISH_CORE_VERSION_LENGTH = 8;
        /// <summary>
        /// 8-byte LUID + 1 flags byte + 1 config type byte = 10; SmhiGetSensorConfig fills every
        /// byte.
        /// </summary>
        public const int SMHI_BODY_GET_SENSOR_CONFIG_REQUEST_LENGTH = 10;   //!< Length of SmhiBodyGetSensorConfigRequest
        #endregion

        #region SmhiBodyGetSensorConfigResponse
        /// <summary>
        /// Five 16-bit fields (10 bytes), one reserved byte and one sensor count byte make 12. The
        /// LUIDs then start at 12, 20, 28 and so on.
        /// </summary>
        public const int SMHI_BODY_DEVICE_CONFIG_HEADER_LENGTH = 12;        //!< Length of the device config header
        /// <summary>
        /// 4-byte size, 1-byte device count and 1 reserved byte make 6, so the first device entry
        /// starts at offset 6.
        /// </summary>
        public const int SMHI_BODY_GET_SENSOR_CONFIG_RESPONSE_HEADER_LENGTH = 6;    //!< Length of SmhiBodyGetSensorConfigResponse
        /// <summary>
        /// Must equal the sum of the five LUID field sizes below: 2 + 2 + 2 + 1 + 1 = 8.
        /// </summary>
        public const int SMHI_BODY_LUID_LENGTH = 8;                         //!< Length of SmhiBodyLuid
        public const int SMHI_BODY_LUID_SensorType_SIZE = 2;                //!< mapping to Length of Luid::SensorType
        public const int SMHI_BODY_LUID_VerdorId_SIZE = 2;                  //!< mapping to Length of Luid::VerdorId
        public const int SMHI_BODY_LUID_SensorSubType_SIZE = 2;             //!< mapping to Length of Luid::SensorSubType
        public const int SMHI_BODY_LUID_InstanceId_SIZE = 1;                //!< mapping to Length of Luid::InstanceId
        public const int SMHI_BODY_LUID_LuidFlags_SIZE = 1;                 //!< mapping to Length of Luid::LuidFlags
        #endregion

        #region SmhiBodyGetStatisticsResponse
        /// <summary>
        /// A number of counter entries, not a byte size.
        /// </summary>
        public const int SMHI_BODY_STATISTICS_CLOCK_SPEED_COUNTER_COUNT = 2;//!< mapping to Count of Counters::BY_CLOCK_SPEED
        /// <summary>
        /// Each statistics field here is one byte, so every count read from it, including the port
        /// and sensor counts that drive the report loops, ranges 0 to 255.
        /// </summary>
        public const int SMHI_BODY_STATISTICS_VERSION_SIZE = 1;
        public const int SMHI_BODY_STATISTICS_USER_APP_COUNT_SIZE = 1;      //!< mapping to Length of Statistics::MicrosoftUserAppsVersion::UserAppCount
        public const int SMHI_BODY_STATISTICS_SRAM_BANKS_COUNT_SIZE = 1;    //!< mapping to Length of Statistics::MicrosoftUserAppsVersion::SramBanksCount
        public const int SMHI_BODY_STATISTICS_GPIO_COUNT_SIZE = 1;          //!< mapping to Length of Statistics::GpioNumber
        public const int SMHI_BODY_STATISTICS_I2C_COUNT_SIZE = 1;           //!< mapping to Length of Statistics::I2cNumber
        public const int SMHI_BODY_STATISTICS_IPC_COUNT_SIZE = 1;           //!< mapping to Length of Statistics::IpcNumber
        public const int SMHI_BODY_STATISTICS_HECI_CLIENT_COUNT_SIZE = 1;   //!< mapping to Length of Statistics::HeciClientCount
        public const int SMHI_BODY_STATISTICS_MCTP_COUNT_SIZE = 1;          //!< mapping to Length of Statistics::MctpCount
        public const int SMHI_BODY_STATISTICS_UART_DEVICE_COUNT_SIZE = 1;   //!< mapping to Length of Statistics::UartCount
        public const int SMHI_BODY_STATISTICS_PERIPHERAL_CONFIG_SIZE_SIZE = 1; //!< mapping to Length of Statistics::PeripheralConfigSize
        public const int SMHI_BODY_STATISTICS_RESERVED1_SIZE = 1;           //!< mapping to Length of Statistics::Reserved1
        public const int SMHI_BODY_STATISTICS_FLAGS_SIZE = 1;               //!< mapping to Length of Statistics::Flags
        public const int SMHI_BODY_STATISTICS_PORT_COUNT_SIZE = 1;          //!< mapping to Length of Statistics::PortCount
        public const int SMHI_BODY_STATISTICS_PHYSICAL_SENSOR_COUNT_SIZE = 1;   //!< mapping to Length of Statistics::PhysicalSensorCount
        public const int SMHI_BODY_STATISTICS_VIRTUAL_SENSOR_COUNT_SIZE = 1;    //!< mapping to Length of Statistics::VirtualSensorCount
        public const int SMHI_BODY_STATISTICS_RESERVED2_SIZE = 1;           //!< mapping to Length of Statistics::Reserved2

        /// <summary>
        /// The fixed power fields listed here add up to 4 × 1 + 2 × 8 + 8 × 4 + 3 × 8 = 76 bytes.
        /// </summary>
        public const int SMHI_BODY_POWER_STATISTICS_DSTATE_MAX_SIZE = 1;    //!< mapping to Length of Power::DStateMax
        public const int SMHI_BODY_POWER_STATISTICS_PF_MODULES_MAX_SIZE = 1;//!< mapping to Length of Power::PfModulesMax
        public const int SMHI_BODY_POWER_STATISTICS_SRAM_BANKS_MAX_SIZE = 1;//!< mapping to Length of Power::SramBanksMax
        public const int SMHI_BODY_POWER_STATISTICS_CURRENT_CLOCK_SPEED_SIZE = 1;   //!< mapping to Length of Power::CurrentClockSpeed
        public const int SMHI_BODY_POWER_STATISTICS_ELAPSED_TIME_SIZE = 8;          //!< mapping to Length of Power::ElapsedTime
        public const int SMHI_BODY_POWER_STATISTICS_CLOCK_FREQUENCY_SIZE = 8;       //!< mapping to Length of Power::ClockFrequency
        public const int SMHI_BODY_POWER_STATISTICS_SRAM_BANKS_ACTIVATIONS_SIZE = 4;    //!< mapping to Length of Power::SramBanksActivations
        public const int SMHI_BODY_POWER_STATISTICS_SRAM_BANKS_DEACTIVATIONS_SIZE = 4;  //!< mapping to Length of Power::SramBanksDeactivations
        public const int SMHI_BODY_POWER_STATISTICS_TOTAL_ACTIVATED_BANKS_SIZE = 4;     //!< mapping to Length of Power::TotalActivatedBanks
        public const int SMHI_BODY_POWER_STATISTICS_TOTAL_DEACTIVATED_BANKS_SIZE = 4;   //!< mapping to Length of Power::TotalDeactivatedBanks
        public const int SMHI_BODY_POWER_STATISTICS_TOTAL_USED_DRAM_PAGES_SIZE = 4;     //!< mapping to Length of Power::TotalUsedDramPages
        public const int SMHI_BODY_POWER_STATISTICS_STATUS_REGISTER_SIZE = 4;           //!< mapping to Length of Power::StatusRegister
        public const int SMHI_BODY_POWER_STATISTICS_CURRENT_SRAM_USAGE_SIZE = 4;        //!< mapping to Length of Power::CurrentSramUsage
        public const int SMHI_BODY_POWER_STATISTICS_CURRENT_DSTATE_SIZE = 4;            //!< mapping to Length of Power::CurrentDState
        public const int SMHI_BODY_POWER_STATISTICS_SRAM_USAGE_TIMER_LAST_SIZE = 8;     //!< mapping to Length ofPower::SramUsageTimerLast
        public const int SMHI_BODY_POWER_STATISTICS_DSTATE_TIMER_LAST_SIZE = 8;         //!< mapping to Length of Power::DStateTimerLast
        public const int SMHI_BODY_POWER_STATISTICS_CLOCK_SPEED_TSC_LAST_SIZE = 8;      //!< mapping to Length of Power::ClockSpeedTscLast

        /// <summary>
        /// One single-counter entry is 4 + 8 = 12 bytes.
        /// </summary>
        public const int SMHI_BODY_POWER_SINGLE_COUNTER_COUNTER_SIZE = 4;   //!< mapping to Length of SingleCounter::Counters
        public const int SMHI_BODY_POWER_SINGLE_COUNTER_TIME_SIZE = 8;      //!< mapping to Length of SingleCounter::LastTime

        /// <summary>
        /// 4 + 4 = 8 bytes, the amount SmhiHeapStatistics moves its offset.
        /// </summary>
        public const int SMHI_BODY_HEAP_STATISTICS_ORIGINAL_SIZE_SIZE = 4;  //!< mapping to Length of HeapStatistics::OriginalSize
        public const int SMHI_BODY_HEAP_STATISTICS_CURRENT_SIZE_SIZE = 4;   //!< mapping to Length of HeapStatistics::CurrentSize

        /// <summary>
        /// 2 + 2 = 4 bytes, the amount SmhiGpioStatistics moves its offset.
        /// </summary>
        public const int SMHI_BODY_GPIO_STATISTICS_INTERRUPTS_SIZE = 2;     //!< mapping to Length of GpioStatistics::Interrupts
        public const int SMHI_BODY_GPIO_STATISTICS_WRITES_SIZE = 2;         //!< mapping to Length of GpioStatistics::Writes

        /// <summary>
        /// Three 32-bit I2C counters, 12 bytes.
        /// </summary>
        public const int SMHI_BODY_I2C_STATISTICS_BYTES_IN_SIZE = 4;        //!< mapping to Length of I2cStatistics::BytesIn
        public const int SMHI_BODY_I2C_STATISTICS_BYTES_OUT_SIZE = 4;       //!< mapping to Length of I2cStatistics::BytesOut
        public const int SMHI_BODY_I2C_STATISTICS_ERRORS_SIZE = 4;          //!< mapping to Length of I2cStatistics::Errors

        /// <summary>
        /// Seven 32-bit IPC counters, 28 bytes.
        /// </summary>
        public const int SMHI_BODY_IPC_STATISTICS_BYTES_IN_SIZE = 4;        //!< mapping to Length of IpcStatistics::BytesIn
        public const int SMHI_BODY_IPC_STATISTICS_BYTES_OUT_SIZE = 4;       //!< mapping to Length of IpcStatistics::BytesOut
        public const int SMHI_BODY_IPC_STATISTICS_MESSAGE_IN_SIZE = 4;      //!< mapping to Length of IpcStatistics::MessageIn
        public const int SMHI_BODY_IPC_STATISTICS_MESSAGE_OUT_SIZE = 4;     //!< mapping to Length of IpcStatistics::MessageOut
        public const int SMHI_BODY_IPC_STATISTICS_ERRORS_SIZE = 4;          //!< mapping to Length of IpcStatistics::Errors
        public const int SMHI_BODY_IPC_STATISTICS_ACKS_IN_SIZE = 4;         //!< mapping to Length of IpcStatistics::AcksIn
        public const int SMHI_BODY_IPC_STATISTICS_ACKS_OUT_SIZE = 4;        //!< mapping to Length of IpcStatistics::AcksOut

        /// <summary>
        /// Fifteen 32-bit HECI counters, 60 bytes.
        /// </summary>
        public const int SMHI_BODY_HECI_STATISTICS_READ_SIZE = 4;                   //!< mapping to Length of HeciStatistics::Read
        public const int SMHI_BODY_HECI_STATISTICS_ERROR_SIZE = 4;                  //!< mapping to Length of HeciStatistics::Error
        public const int SMHI_BODY_HECI_STATISTICS_WRITE_SIZE = 4;                  //!< mapping to Length of HeciStatistics::Write
        public const int SMHI_BODY_HECI_STATISTICS_WRITE_ERROR_SIZE = 4;            //!< mapping to Length of HeciStatistics::WriteError
        public const int SMHI_BODY_HECI_STATISTICS_IPC_RESET_SIZE = 4;              //!< mapping to Length of HeciStatistics::IpcReset
        public const int SMHI_BODY_HECI_STATISTICS_NEW_CLIENT_RESPONSE_SIZE = 4;    //!< mapping to Length of HeciStatistics::NewClientResponse
        public const int SMHI_BODY_HECI_STATISTICS_CLIENT_REGISTER_SIZE = 4;        //!< mapping to Length of HeciStatistics::ClientRegister
        public const int SMHI_BODY_HECI_STATISTICS_DISCONNECT_REQUEST_SIZE = 4;     //!< mapping to Length of HeciStatistics::DisconnectRequest
        public const int SMHI_BODY_HECI_STATISTICS_CONNECT_REQUEST_SIZE = 4;        //!< mapping to Length of HeciStatistics::ConnectRequest
        public const int SMHI_BODY_HECI_STATISTICS_DRIVER_PACKETS_SIZE = 4;         //!< mapping to Length of HeciStatistics::DriverPackets
        public const int SMHI_BODY_HECI_STATISTICS_DMA_XFER_WRITE_SIZE = 4;         //!< mapping to Length of HeciStatistics::DmaXferWrite
        public const int SMHI_BODY_HECI_STATISTICS_DMA_XFER_WRITE_ERROR_SIZE = 4;   //!< mapping to Length of HeciStatistics::DmaXferWriteError
        public const int SMHI_BODY_HECI_STATISTICS_DMA_XFER_ACK_RECEIVED_SIZE = 4;  //!< mapping to Length of HeciStatistics::DmaXferAckReceived
        public const int SMHI_BODY_HECI_STATISTICS_DMA_XFER_READ_SIZE = 4;          //!< mapping to Length of HeciStatistics::DmaXferRead
        public const int SMHI_BODY_HECI_STATISTICS_DMA_XFER_READ_ERROR_SIZE = 4;    //!< mapping to Length of HeciStatistics::DmaXferReadError

        /// <summary>
        /// Eight 32-bit per-client counters, 32 bytes, the amount SmhiHeciClientStatistics moves
        /// its offset.
        /// </summary>
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_TOTAL_OUT_MESSAGES_SIZE = 4;  //!< mapping to Length of HeciClientStatistics::TotalOutMessages
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_DISCONNECT_RESPONSE_SIZE = 4; //!< mapping to Length of HeciClientStatistics::DisconnectResponse
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_CONNECT_RESPONSE_SIZE = 4;    //!< mapping to Length of HeciClientStatistics::ConnectResponse
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_RECEIVE_FLOW_CONTROL_SIZE = 4;    //!< mapping to Length of HeciClientStatistics::ReceiveFlowControl
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_SEND_FLOW_CONTROL_SIZE = 4;   //!< mapping to Length of HeciClientStatistics::SendFlowControl
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_FLOW_CONTROL_FAILED_SIZE = 4; //!< mapping to Length of HeciClientStatistics::FlowControlFailed
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_CLIENT_REQUEST_SIZE = 4;      //!< mapping to Length of HeciClientStatistics::ClientRequest
        public const int SMHI_BODY_HECI_CLIENT_STATISTICS_NO_BUFFERS_SIZE = 4;          //!< mapping to Length of HeciClientStatistics::NoBuffers

        /// <summary>
        /// Five 32-bit MCTP counters, 20 bytes.
        /// </summary>
        public const int SMHI_BODY_MCTP_STATISTICS_BYTES_IN_SIZE = 4;       //!< mapping to Length of MctpStatistics::BytesIn
        public const int SMHI_BODY_MCTP_STATISTICS_BYTES_OUT_SIZE = 4;      //!< mapping to Length of MctpStatistics::BytesOut
        public const int SMHI_BODY_MCTP_STATISTICS_MESSAGE_IN_SIZE = 4;     //!< mapping to Length of MctpStatistics::MessageIn
        public const int SMHI_BODY_MCTP_STATISTICS_MESSAGE_OUT_SIZE = 4;    //!< mapping to Length of MctpStatistics::MessageOut
        public const int SMHI_BODY_MCTP_STATISTICS_RX_ERRORS_SIZE = 4;      //!< mapping to Length of MctpStatistics::RxErrors

        /// <summary>
        /// Three 32-bit UART counters, 12 bytes.
        /// </summary>
        public const int SMHI_BODY_UART_DEVICE_STATISTICS_BYTES_IN_SIZE = 4;    //!< mapping to Length of UartDeviceStatistics::BytesIn
        public const int SMHI_BODY_UART_DEVICE_STATISTICS_BYTES_OUT_SIZE = 4;   //!< mapping to Length of UartDeviceStatistics::BytesOut
        public const int SMHI_BODY_UART_DEVICE_STATISTICS_RX_ERRORS_SIZE = 4;   //!< mapping to Length of UartDeviceStatistics::RxErrors

        public const int SMHI_BODY_PERIPHERAL_CONFIG_PMCTL_SIZE = 4;            //!< mapping to Length of PeripheralConfig::Pmctl
        /// <summary>
        /// The pin count is 16-bit, so it can exceed the 255 limit of the one-byte counts above.
        /// </summary>
        public const int SMHI_BODY_PERIPHERAL_GPIO_CONFIG_GPIO_PINS_NUMBER_SIZE = 2;//!< mapping to Length of PeripheralGpioConfig::GpioPinsNumber
        /// <summary>
        /// Pin id and flags byte make a 2-byte pin entry. The id is one byte even though
        /// SmhiGpioPinConfig exposes it as 32-bit.
        /// </summary>
        public const int SMHI_BODY_PERIPHERAL_GPIO_PIN_CONFIG_PIN_ID_SIZE = 1;      //!< mapping to Length of PeripheralGpioPinConfig::PinId
        public const int SMHI_BODY_PERIPHERAL_GPIO_PIN_CONFIG_RESERVED_SIZE = 1;    //!< mapping to Length of PeripheralGpioPinConfig::Reserved

        /// <summary>
        /// Six 32-bit HID counters, 24 bytes.
        /// </summary>
        public const int SMHI_BODY_HID_COUNTER_GET_HID_DESCRIPTOR_SIZE = 4;     //!< mapping to Length of HidCounter::GetHidDescriptor
        public const int SMHI_BODY_HID_COUNTER_GET_REPORT_DESCRIPTOR_SIZE = 4;  //!< mapping to Length of HidCounter::GetReportDescriptor
        public const int SMHI_BODY_HID_COUNTER_GET_FEATURE_REPORT_SIZE = 4;     //!< mapping to Length of HidCounter::GetFeatureReport
        public const int SMHI_BODY_HID_COUNTER_SET_FEATURE_REPORT_SIZE = 4;     //!< mapping to Length of HidCounter::SetFeatureReport
        public const int SMHI_BODY_HID_COUNTER_GET_INPUT_REPORT_SIZE = 4;       //!< mapping to Length of HidCounter::GetInputReport
        public const int SMHI_BODY_HID_COUNTER_DM_ENUN_DEVICES_SIZE = 4;        //!< mapping to Length of HidCounter::DmEnumDevices

        /// <summary>
        /// Port report: 1 + 4 + 4 + 1 + 1 = 11 bytes.
        /// </summary>
        public const int SMHI_BODY_SENSOR_PORT_REPORT_STATE_SIZE = 1;               //!< mapping to Length of SensorPortReport::State
        public const int SMHI_BODY_SENSOR_PORT_REPORT_INTERVAL_SIZE = 4;            //!< mapping to Length of SensorPortReport::Interval
        public const int SMHI_BODY_SENSOR_PORT_REPORT_SENSITIVITY_SIZE = 4;         //!< mapping to Length of SensorPortReport::Sensitivity
        /// <summary>
        /// Two values share this one byte and have to be split by bits when read, as
        /// SmhiGpioPinConfig does for its flags byte.
        /// </summary>
        public const int SMHI_BODY_SENSOR_PORT_REPORT_POWER_STATE_AND_REPORTING_STATE_SIZE = 1; //!< mapping to Length of SensorPortReport::PowerState and ReportingState
        public const int SMHI_BODY_SENSOR_PORT_REPORT_PORT_TYPE_AND_PORT_HOST_SIZE = 1;   //!< mapping to Length of SensorPortReport::PortType and PortHost
        /// <summary>
        /// Physical sensor report: 1 + 4 + 4 + 4 = 13 bytes. Its statistics are 5 × 4 + 8 = 28
        /// bytes.
        /// </summary>
        public const int SMHI_BODY_PHYSICAL_SENSOR_REPORT_STATE_SIZE = 1;               //!< mapping to Length of PhysicalSensorReport::State
        public const int SMHI_BODY_PHYSICAL_SENSOR_REPORT_INTERVAL_SIZE = 4;            //!< mapping to Length of PhysicalSensorReport::Interval
        public const int SMHI_BODY_PHYSICAL_SENSOR_REPORT_SENSITIVITY_SIZE = 4;         //!< mapping to Length of PhysicalSensorReport::Sensitivity
        public const int SMHI_BODY_PHYSICAL_SENSOR_REPORT_ATTRIBUTE_SIZE = 4;           //!< mapping to Length of PhysicalSensorReport::Attribute
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_FAILURES_SIZE = 4;     //!< mapping to Length of PhysicalSensorStatistics::Failures
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_BYTES_READ_SIZE = 4;  //!< mapping to Length of PhysicalSensorStatistics::BytesRead
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_BYTES_WRITTEN_SIZE = 4;   //!< mapping to Length of PhysicalSensorStatistics::BytesWritten
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_BYTES_POSTED_SIZE = 4;    //!< mapping to Length of PhysicalSensorStatistics::BytesPosted
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_INTERRUPTS_SIZE = 4;      //!< mapping to Length of PhysicalSensorStatistics::Interrupts
        public const int SMHI_BODY_PHYSICAL_SENSOR_STATISTICS_RUNNING_TIME_SIZE = 8;    //!< mapping to Length of PhysicalSensorStatistics::RunningTime

        /// <summary>
        /// One sensor counter entry is 4 + 8 = 12 bytes.
        /// </summary>
        public const int SMHI_BODY_SENSOR_SINGLE_COUNTER_COUNTER_SIZE = 4;  //!< mapping to Length of SensorSingleCounter::Counters
        public const int SMHI_BODY_SENSOR_SINGLE_COUNTER_TIME_SIZE = 8;     //!< mapping to Length of SensorSingleCounter::LastTime

        /// <summary>
        /// Virtual sensor report: 1 + 4 + 4 + 4 + 2 = 15 bytes. Its statistics are 4 + 8 = 12
        /// bytes, and each reporter entry is 1 + 4 + 4 + 4 = 13 bytes.
        /// </summary>
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORT_STATE_SIZE = 1;                //!< mapping to Length of VirtualSensorReport::State
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORT_INTERVAL_SIZE = 4;             //!< mapping to Length of VirtualSensorReport::Interval
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORT_SENSITIVITY_SIZE = 4;          //!< mapping to Length of VirtualSensorReport::Sensitivity
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORT_ATTRIBUTE_SIZE = 4;            //!< mapping to Length of VirtualSensorReport::Attribute
        /// <summary>
        /// Two bytes, so a virtual sensor can list up to 65535 reporters.
        /// </summary>
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORT_REPORTERS_COUNT_SIZE = 2;      //!< mapping to Length of VirtualSensorReport::ReportersCount
        public const int SMHI_BODY_VIRTUAL_SENSOR_STATISTICS_BYTES_POSTED_SIZE = 4;     //!< mapping to Length of VirtualSensorStatistics::BytesPosted
        public const int SMHI_BODY_VIRTUAL_SENSOR_STATISTICS_RUNNING_TIME_SIZE = 8;     //!< mapping to Length of VirtualSensorStatistics::RunningTime
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORTER_REPORT_STATE_SIZE = 1;       //!< mapping to Length of VirtualSensorReporterReport::State
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORTER_REPORT_INTERVAL_SIZE = 4;    //!< mapping to Length of VirtualSensorReporterReport::Interval
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORTER_REPORT_SENSITIVITY_SIZE = 4; //!< mapping to Length of VirtualSensorReporterReport::Sensitivity
        public const int SMHI_BODY_VIRTUAL_SENSOR_REPORTER_REPORT_REPORTS_SENT_SIZE = 4;    //!< mapping to Length of VirtualSensorReporterReport::ReportsSent
        #endregion
    }
}
