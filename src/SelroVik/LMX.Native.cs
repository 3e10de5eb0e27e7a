using System.Runtime.InteropServices;

/// <summary>
/// Native status type; its values are those of SelroVik.LMX_STATUS.
/// </summary>
public enum _LMX_STATUS
{
}

/// <summary>
/// Native setting type; its values are those of SelroVik.LMX_SETTINGS.
/// </summary>
public enum _LMX_SETTINGS
{
}

/// <summary>
/// Native form of SelroVik.LMX_KEY_HOSTID_TYPE, passed to the host id compare function.
/// </summary>
public enum LMX_KEY_HOSTID_TYPE
{
    LMX_CLIENT_HOSTID = 0,
    LMX_SERVER_HOSTID = 1,
}

/// <summary>
/// Native host id record: type at byte 0, description at 4, value at 261, 784 bytes in all.
/// </summary>
public unsafe struct _LMX_HOSTID
{
    public int eHostidType;
    public fixed sbyte szDescription[257];
    public fixed sbyte szValue[257];
    public int nValueSize;
    public fixed sbyte pvValue[260];
}

/// <summary>
/// The native records below are read only through byte offsets by their managed copies.
/// </summary>
public struct _LMX_LICENSE_INFO
{
}

public struct _LMX_FEATURE_INFO
{
}

public struct _LMX_CLIENT_USER
{
}

public struct _LMX_CLIENT_LEASE
{
}

public struct _LMX_CLIENT_QUEUE
{
}

namespace SelroVik
{
    //Native half of the wrapper: the calls into the native licensing library
    public partial class LMX
    {
        private const string LmxLibrary = "lmx";

        //Create the native object and hand it the callback delegates
        public unsafe LMX_STATUS Init()
        {
            void* pHandle;
            LMX_STATUS LmxStat = (LMX_STATUS)LMX_Init(&pHandle);
            if (LmxStat != LMX_STATUS.LMX_SUCCESS)
                return LmxStat;
            m_LmxHandle = pHandle;

            // The native library calls these for as long as the handle lives; each delegate forwards
            // to the user callback that SetOption stores.
            SetFunction(LMX_SETTINGS.LMX_OPT_CUSTOM_HOSTID_FUNCTION, m_CustomHostidDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HOSTID_COMPARE_FUNCTION, m_HostidCompareDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HEARTBEAT_CONNECTION_LOST_FUNCTION, m_HeartbeatConnectionLostDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HEARTBEAT_CHECKOUT_FAILURE_FUNCTION, m_HeartbeatCheckoutFailureDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HEARTBEAT_CHECKOUT_SUCCESS_FUNCTION, m_HeartbeatCheckoutSuccessDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HEARTBEAT_RETRY_FEATURE_FUNCTION, m_HeartbeatRetryFeatureDelegate);
            SetFunction(LMX_SETTINGS.LMX_OPT_HEARTBEAT_EXIT_FUNCTION, m_HeartbeatExitDelegate);
            return LmxStat;
        }

        private unsafe void SetFunction(LMX_SETTINGS eOption, System.Delegate function)
        {
            LMX_SetOption(m_LmxHandle, (_LMX_SETTINGS)eOption, Marshal.GetFunctionPointerForDelegate(function));
        }

        //Checkout a feature
        public unsafe LMX_STATUS Checkout(string strFeatureName, int nMajorVer, int nMinorVer, int nCount)
        {
            return (LMX_STATUS)LMX_Checkout(m_LmxHandle, strFeatureName, nMajorVer, nMinorVer, nCount);
        }

        //Checkin a feature
        public unsafe LMX_STATUS Checkin(string strFeatureName, int nCount)
        {
            return (LMX_STATUS)LMX_Checkin(m_LmxHandle, strFeatureName, nCount);
        }

        /// <summary>
        /// Copies str into a native char field, one byte a char and a closing zero; false where str
        /// is null or longer than nLength.
        /// </summary>
        private static unsafe bool ConvertToChars(string str, sbyte* szField, int nLength)
        {
            if (str == null || str.Length > nLength)
                return false;
            for (int i = 0; i < str.Length; ++i)
                szField[i] = (sbyte)str[i];
            szField[str.Length] = 0;
            return true;
        }

        [DllImport(LmxLibrary)]
        private static extern unsafe _LMX_STATUS LMX_Init(void** pHandle);

        [DllImport(LmxLibrary)]
        private static extern unsafe void LMX_Free(void* pHandle);

        [DllImport(LmxLibrary)]
        private static extern unsafe _LMX_STATUS LMX_Checkout(void* pHandle, string szFeatureName, int nMajorVer, int nMinorVer, int nCount);

        [DllImport(LmxLibrary)]
        private static extern unsafe _LMX_STATUS LMX_Checkin(void* pHandle, string szFeatureName, int nCount);

        // One native function takes every value as one pointer-sized argument.
        [DllImport(LmxLibrary)]
        private static extern unsafe _LMX_STATUS LMX_SetOption(void* pHandle, _LMX_SETTINGS eOption, nint value);

        private static unsafe _LMX_STATUS LMX_SetOption(void* pHandle, _LMX_SETTINGS eOption, LMX_HOSTID_TYPE eValue)
        {
            return LMX_SetOption(pHandle, eOption, (nint)eValue);
        }

        [DllImport(LmxLibrary)]
        private static extern unsafe sbyte* LMX_GetErrorMessage(void* pHandle);

        [DllImport(LmxLibrary)]
        private static extern unsafe sbyte* LMX_GetErrorMessageSimple(_LMX_STATUS LmxStat);

        [DllImport(LmxLibrary)]
        private static extern int LMX_GetVersion();
    }
}
