/*
 * Managed enums mirroring native codes. LMX casts LMX_STATUS, LMX_SETTINGS and LMX_KEY_HOSTID_TYPE
 * to or from native enums by value and passes LMX_HOSTID_TYPE through unchanged, so each number
 * here is part of the contract with the native library.
 */
namespace SelroVik
{
    /// <summary>
    /// Status of a native call; cast to and from the native status type, so the values must match
    /// the native library's.
    /// </summary>
    public enum LMX_STATUS
    {
        LMX_SUCCESS = 0,
        LMX_INVALID_PARAMETER = 1,
        /// <summary>
        /// Returned by the hostid-compare proc when no user callback is set.
        /// </summary>
        LMX_NOT_IMPLEMENTED = 2,
        LMX_LICENSE_NOT_FOUND = 3,
        LMX_FEATURE_NOT_CHECKED_OUT = 4,
    }

    /// <summary>
    /// Passed unchanged to LMX_SetOption by the SetOption overload that takes an LMX_HOSTID_TYPE.
    /// </summary>
    public enum LMX_HOSTID_TYPE
    {
        LMX_HOSTID_ETHERNET = 0,
        LMX_HOSTID_USERNAME = 1,
        LMX_HOSTID_HOSTNAME = 2,
        LMX_HOSTID_IPADDRESS = 3,
        LMX_HOSTID_CUSTOM = 4,
        LMX_HOSTID_DONGLE_HASPHL = 5,
        LMX_HOSTID_HARDDISK = 6,
        LMX_HOSTID_LONG = 7,
        LMX_HOSTID_BIOS = 8,
        LMX_HOSTID_WIN_PRODUCT_ID = 9,
        LMX_HOSTID_AWS_INSTANCE_ID = 10,
        LMX_HOSTID_UNKNOWN = 11,
        LMX_HOSTID_ALL = 12,
    }

    /// <summary>
    /// Cast by value from the native key type in HostidCompareDelegateProc.
    /// </summary>
    public enum LMX_KEY_HOSTID_TYPE
    {
        LMX_CLIENT_HOSTID = 0,
        LMX_SERVER_HOSTID = 1,
    }

    /// <summary>
    /// Uses the same numbers, 0 to 4, as the LMX_TYPE_* static fields in LMX.
    /// </summary>
    public enum LMX_LICENSE_TYPE
    {
        LMX_TYPE_LOCAL = 0,
        LMX_TYPE_NETWORK = 1,
        LMX_TYPE_BORROW = 2,
        LMX_TYPE_GRACE = 3,
        LMX_TYPE_TRIAL = 4,
    }

    /// <summary>
    /// Cast to the native settings enum only by the value overloads of LMX.SetOption; the callback
    /// overloads ignore it.
    /// </summary>
    public enum LMX_SETTINGS
    {
        LMX_OPT_EXACT_VERSION = 0,
        LMX_OPT_LICENSE_PATH = 1,
        /// <summary>
        /// Options 2 to 8 name callback slots. Passing one of them together with a callback only
        /// stores that callback in LMX.
        /// </summary>
        LMX_OPT_CUSTOM_HOSTID_FUNCTION = 2,
        LMX_OPT_HOSTID_COMPARE_FUNCTION = 3,
        LMX_OPT_HEARTBEAT_CHECKOUT_FAILURE_FUNCTION = 4,
        LMX_OPT_HEARTBEAT_CHECKOUT_SUCCESS_FUNCTION = 5,
        LMX_OPT_HEARTBEAT_RETRY_FEATURE_FUNCTION = 6,
        LMX_OPT_HEARTBEAT_CONNECTION_LOST_FUNCTION = 7,
        LMX_OPT_HEARTBEAT_EXIT_FUNCTION = 8,
        LMX_OPT_HEARTBEAT_CALLBACK_VENDORDATA = 9,
        LMX_OPT_ALLOW_BORROW = 10,
        LMX_OPT_ALLOW_GRACE = 11,
        LMX_OPT_TRIAL_DAYS = 12,
        LMX_OPT_TRIAL_USES = 13,
        LMX_OPT_TRIAL_VIRTUAL_MACHINE = 14,
        LMX_OPT_TRIAL_TERMINAL_SERVER = 15,
        LMX_OPT_AUTOMATIC_HEARTBEAT_ATTEMPTS = 16,
        LMX_OPT_AUTOMATIC_HEARTBEAT_INTERVAL = 17,
        LMX_OPT_CUSTOM_SHARE_STRING = 18,
        LMX_OPT_LICENSE_STRING = 19,
        LMX_OPT_SERVERSIDE_REQUEST_STRING = 20,
        LMX_OPT_LICENSE_IDLE = 21,
        LMX_OPT_CUSTOM_USERNAME = 22,
        LMX_OPT_CUSTOM_HOSTNAME = 23,
        LMX_OPT_BLACKLIST = 24,
        LMX_OPT_ALLOW_MULTIPLE_SERVERS = 25,
        LMX_OPT_HOSTID_CACHE_CLEANUP_INTERVAL = 26,
        LMX_OPT_RESERVATION_TOKEN = 27,
        LMX_OPT_BIND_ADDRESS = 28,
        LMX_OPT_CLIENT_HOSTIDS_TO_SERVER = 29,
        LMX_OPT_HOSTID_ENABLED = 30,
        LMX_OPT_HOSTID_DISABLED = 31,
        LMX_OPT_ALLOW_CHECKOUT_LESS_LICENSES = 32,
    }
}
