/*
 * Names a set of uint result codes in two numeric blocks: one at 0x2000 spaced 0x10 apart, and one
 * running from 0x3301 to 0x3503. Any uint still casts to Answer even if no member has that value.
 */
using System.Windows;

namespace SampleApp.View
{
    /// <summary>
    /// Backed by uint. default(Answer) is 0, which matches no member.
    /// </summary>
    enum Answer : uint
    {
        /// <summary>
        /// These members rise in steps of 0x10, e.g. NoResponse is 0x2000 + 0x10 = 0x2010.
        /// </summary>
        NotConnected = 0x2000,
        NoResponse = 0x2010,
        WrongResponse = 0x2020,
        ResponseFormatError = 0x2030,
        UnknownError = 0x2040,
        ContentError = 0x2050,
        UnknownDeviceTypeForLegacyCalculation = 0x2060,

        /// <summary>
        /// This block has gaps, such as 0x3307 and 0x3308, so casting those values gives an unnamed
        /// Answer whose ToString is the number.
        /// </summary>
        OK = 0x3301,
        UNKNOWN_CMD = 0x3302,
        NOT_ALL_READ = 0x3303,
        TEMP_SENSOR = 0x3304,
        PARAM_OUT_OF_RANGE = 0x3305,
        NAND_FLASH = 0x3306,
        MAX_SIZE = 0x3309,
        FILE_OPEN = 0x330b,
        FILE_DELETE = 0x3310,
        FILE_WRITE = 0x3311,
        FILE_READ = 0x3312,
        FILE_CLOSE = 0x3313,
        FILE_DIR = 0x3314,
        DATA_NOT_AVAILABLE = 0x3318,
        UNDEFINED = 0x3319,
        NO_LIGHT_DETECTED = 0x331b,
        AMBIENT_LIGHT = 0x331d,
        CALIBRATION_EXPIRED = 0x331e,
        RECOVER_USB = 0x331f,
        CALIB_DATA = 0x3320,
        OLD_CALIB_DATA = 0x3321,
        FILE_SYSTEM = 0x3322,
        SYSTEM_BUSY = 0x3323,
        SHUTTER_PROBABLY_NOT_CLOSED = 0x3324,
        NOT_CALIBRATED = 0x3326,
        UNKNOWN_CALIB_FORMAT = 0x3327,
        CRC32 = 0x3328,
        DATA_FLASH = 0x3329,
        ZERO_SIZE = 0x332a,
        NO_ACCESS = 0x332b,
        BLUETOOTH_CONFIG = 0x332d,
        CHIP_ID_CRC = 0x332e,
        NOT_IMPLEMENTED_YET = 0x332f,
        JOB_ALREADY_DEFINED = 0x3330,
        JOB_NOT_CREATED = 0x3331,
        JOB_NOT_FOUND = 0x3332,
        JOB_NOT_DELETED = 0x3333,
        JOB_LIST_FULL = 0x3334,
        SHUTTER = 0x3335,
        NOT_INITIALIZED = 0x3336,
        WHITE_CAL = 0x3337,
        /// <summary>
        /// DEVICE_LOCKED and the members after it leave the 0x33xx range.
        /// </summary>
        DEVICE_LOCKED = 0x3430,
        WIFI_POWER_OFF = 0x3500,
        WIFI_INACTIVE = 0x3501,
        NO_WIFI_CMD = 0x3502,
        WIFI_BUSY = 0x3503,
    }
}
