/*
 * Wraps a native licensing handle and lets managed code take part in its callbacks. For each
 * callback kind, the constructor creates a wrapper delegate with the native signature and roots it
 * with a GCHandle. Each wrapper turns pointers and native enums into strings, arrays and managed
 * enums, then forwards to a user callback that a SetOption overload stored. Free and Dispose
 * release the handle and the GCHandles. LmxLicense reads a feature name, version and count from
 * private fields of the licensed object, checks the feature out on construction and checks it in
 * on Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Reflection;

namespace SelroVik
{
    //Wrapper class
    //Serves as a bridge between .NET and LM-X Client Library
    public partial class LMX : System.IDisposable
    {
        /// <summary>
        /// Each callback kind uses three fields: a GCHandle that keeps the wrapper delegate
        /// reachable, the wrapper with the native signature, and the user's managed callback it
        /// forwards to.
        /// </summary>
        private GCHandle m_gchCustomHostidCB;
        private CustomHostidDelegate m_CustomHostidDelegate;
        private CustomHostidCallBack m_CustomHostidUserCB;

        private GCHandle m_gchHostidCompareCB;
        private HostidCompareDelegate m_HostidCompareDelegate;
        private HostidCompareCallBack m_HostidCompareUserCB;

        private GCHandle m_gchHeartbeatConnectionLostCB;
        private HeartbeatConnectionLostDelegate m_HeartbeatConnectionLostDelegate;
        private HeartbeatConnectionLostCallBack m_HeartbeatConnectionLostUserCB;

        private GCHandle m_gchHeartbeatCheckoutFailureCB;
        private HeartbeatCheckoutFailureDelegate m_HeartbeatCheckoutFailureDelegate;
        private HeartbeatCheckoutFailureCallBack m_HeartbeatCheckoutFailureUserCB;

        private GCHandle m_gchHeartbeatCheckoutSuccessCB;
        private HeartbeatCheckoutSuccessDelegate m_HeartbeatCheckoutSuccessDelegate;
        private HeartbeatCheckoutSuccessCallBack m_HeartbeatCheckoutSuccessUserCB;

        private GCHandle m_gchHeartbeatRetryFeatureCB;
        private HeartbeatRetryFeatureDelegate m_HeartbeatRetryFeatureDelegate;
        private HeartbeatRetryFeatureCallBack m_HeartbeatRetryFeatureUserCB;

        private GCHandle m_gchHeartbeatExitCB;
        private HeartbeatExitDelegate m_HeartbeatExitDelegate;
        private HeartbeatExitCallBack m_HeartbeatExitUserCB;

        /// <summary>
        /// Native handle passed to LMX_Free, LMX_GetErrorMessage and LMX_SetOption. The constructor
        /// starts it at null and Free sets it back to null.
        /// </summary>
        private unsafe void* m_LmxHandle;

        //Constructor
        //Allocate GCHandle objects to keep the callback delegates from being collected
        public unsafe LMX()
        {
            // Each wrapper delegate is bound to this instance's matching DelegateProc method.
            // Through the GCHandles, this LMX object therefore stays reachable until Free releases
            // them.
            m_LmxHandle = null;
            m_CustomHostidDelegate = new CustomHostidDelegate(CustomHostidDelegateProc);
            m_gchCustomHostidCB = GCHandle.Alloc(m_CustomHostidDelegate);
            m_HostidCompareDelegate = new HostidCompareDelegate(HostidCompareDelegateProc);
            m_gchHostidCompareCB = GCHandle.Alloc(m_HostidCompareDelegate);
            m_HeartbeatConnectionLostDelegate = new HeartbeatConnectionLostDelegate(HeartbeatConnectionLostDelegateProc);
            m_gchHeartbeatConnectionLostCB = GCHandle.Alloc(m_HeartbeatConnectionLostDelegate);
            m_HeartbeatCheckoutFailureDelegate = new HeartbeatCheckoutFailureDelegate(HeartbeatCheckoutFailureDelegateProc);
            m_gchHeartbeatCheckoutFailureCB = GCHandle.Alloc(m_HeartbeatCheckoutFailureDelegate);
            m_HeartbeatCheckoutSuccessDelegate = new HeartbeatCheckoutSuccessDelegate(HeartbeatCheckoutSuccessDelegateProc);
            m_gchHeartbeatCheckoutSuccessCB = GCHandle.Alloc(m_HeartbeatCheckoutSuccessDelegate);
            m_HeartbeatRetryFeatureDelegate = new HeartbeatRetryFeatureDelegate(HeartbeatRetryFeatureDelegateProc);
            m_gchHeartbeatRetryFeatureCB = GCHandle.Alloc(m_HeartbeatRetryFeatureDelegate);
            m_HeartbeatExitDelegate = new HeartbeatExitDelegate(HeartbeatExitDelegateProc);
            m_gchHeartbeatExitCB = GCHandle.Alloc(m_HeartbeatExitDelegate);
        }

        //Finalizer
        ~LMX()
        {
            // Passes false, but Dispose(bool) ignores the flag and calls Free in both cases.
            Dispose(false);
        }

        //Free LMX object
        public unsafe void Free()
        {
            // The handle goes to LMX_Free before the GCHandles are released. The handle is then
            // nulled, so a later call passes null instead of the old pointer.
            LMX_Free(m_LmxHandle);
            m_LmxHandle = null;

            // Free is public and is also called by Dispose, so it can run more than once; the
            // IsAllocated checks keep a second call from freeing a GCHandle twice.
            if (m_gchCustomHostidCB.IsAllocated)
                m_gchCustomHostidCB.Free();

            if (m_gchHostidCompareCB.IsAllocated)
                m_gchHostidCompareCB.Free();

            if (m_gchHeartbeatConnectionLostCB.IsAllocated)
                m_gchHeartbeatConnectionLostCB.Free();

            if (m_gchHeartbeatCheckoutFailureCB.IsAllocated)
                m_gchHeartbeatCheckoutFailureCB.Free();

            if (m_gchHeartbeatCheckoutSuccessCB.IsAllocated)
                m_gchHeartbeatCheckoutSuccessCB.Free();

            if (m_gchHeartbeatRetryFeatureCB.IsAllocated)
                m_gchHeartbeatRetryFeatureCB.Free();

            if (m_gchHeartbeatExitCB.IsAllocated)
                m_gchHeartbeatExitCB.Free();
        }

        //Get error message description based on LMX_STATUS
        public unsafe string GetErrorMessageSimple(LMX_STATUS LmxStat)
        {
            // The managed status is cast to the native _LMX_STATUS by numeric value, so both enums
            // must give each status the same number; the returned pointer becomes a managed
            // string.
            return new string(LMX_GetErrorMessageSimple((_LMX_STATUS)LmxStat));
        }

        //Get error message description based on m_LmxHandle
        public unsafe string GetErrorMessage()
        {
            // Uses m_LmxHandle, so the text depends on this instance's native state rather than on
            // a status passed in.
            return new string(LMX_GetErrorMessage(m_LmxHandle));
        }

        //Get library version
        public int GetVersion()
        {
            return LMX_GetVersion();
        }

        
        //
        // Set option.
        //
        public LMX_STATUS SetOption(LMX_SETTINGS eOption, HeartbeatExitCallBack cb)
        {
            // The callback overloads only store the callback and always return LMX_SUCCESS.
            // eOption is ignored and nothing reaches the native library here, so the delegate type
            // alone picks the overload and the slot.
            m_HeartbeatExitUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }

	    /// <summary>
	    /// A later call replaces the earlier callback. Passing null turns forwarding off, because
	    /// the matching DelegateProc checks for null before calling.
	    /// </summary>
	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, HeartbeatRetryFeatureCallBack cb)
        {
            m_HeartbeatRetryFeatureUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }

	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, HeartbeatCheckoutSuccessCallBack cb)
        {
            m_HeartbeatCheckoutSuccessUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }

	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, HeartbeatCheckoutFailureCallBack cb)
        {
            m_HeartbeatCheckoutFailureUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }

	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, HeartbeatConnectionLostCallBack cb)
        {
            m_HeartbeatConnectionLostUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }

	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, HostidCompareCallBack cb)
        {
            m_HostidCompareUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }
	    public LMX_STATUS SetOption(LMX_SETTINGS eOption, CustomHostidCallBack cb)
        {
            m_CustomHostidUserCB = cb;
            return LMX_STATUS.LMX_SUCCESS;
        }
	    /// <summary>
	    /// The value overloads go to the native LMX_SetOption with the current handle. The option
	    /// is cast to the native settings enum, and the value is passed without a cast.
	    /// </summary>
	    public unsafe LMX_STATUS SetOption(LMX_SETTINGS eOption, LMX_HOSTID_TYPE eValue)
        {
            return (LMX_STATUS)LMX_SetOption(m_LmxHandle, (_LMX_SETTINGS)eOption, eValue);
        }
	    public unsafe LMX_STATUS SetOption(LMX_SETTINGS eOption, int nValue)
        {
            return (LMX_STATUS)LMX_SetOption(m_LmxHandle, (_LMX_SETTINGS)eOption, nValue);
        }

        /// <summary>
        /// Called through m_CustomHostidDelegate with a native array of _LMX_HOSTID entries and a
        /// pointer to the count the native side will read.
        /// </summary>
        private unsafe LMX_STATUS CustomHostidDelegateProc(_LMX_HOSTID* pHostid, int* npHostids)
        {
            //Get Hostids
            LMX_HOSTID[] HostidList = new LMX_HOSTID[LMX_MAX_HOSTIDS];
            int nHostids = 0;
            // With no user callback registered, the native side is told there are zero hostids and
            // success is returned.
            if (m_CustomHostidUserCB == null)
            {
                *npHostids = 0;
                return LMX_STATUS.LMX_SUCCESS;
            }
            // Every slot gets a new LMX_HOSTID so the callback can set fields in place. The array
            // has LMX_MAX_HOSTIDS slots, 16 as initialized.
            for (int i = 0; i < LMX_MAX_HOSTIDS; ++i)
                HostidList[i] = new LMX_HOSTID();
            // The callback fills entries of HostidList and reports how many through nHostids. Only
            // the first nHostids entries are copied out.
            LMX_STATUS LmxStat = m_CustomHostidUserCB(HostidList, ref nHostids);
            // If the callback fails, the native count and buffer are left untouched and its status
            // is returned as is.
            if (LmxStat == LMX_STATUS.LMX_SUCCESS)
            {
                *npHostids = nHostids;
                //Set received Hostid into char[LMX_MAX_SHORT_STRING_LENGTH] fields
                for (int i = 0; i < nHostids; ++i)
                {
                    // nValueSize is the character count of strValue. Each character is then
                    // narrowed to one sbyte in pvValue, so "AB" gives nValueSize 2 and bytes 65
                    // and 66.
                    pHostid->nValueSize = HostidList[i].strValue.Length;
                    // Both strings must convert into the fixed fields before pvValue is written.
                    // If either fails, LMX_INVALID_PARAMETER is returned at once, after *npHostids
                    // has already been set.
                    if (ConvertToChars(HostidList[i].strDescription, pHostid->szDescription, (int)LMX_MAX_SHORT_STRING_LENGTH) &&
                        ConvertToChars(HostidList[i].strValue, pHostid->szValue, (int)LMX_MAX_SHORT_STRING_LENGTH))
                    {
                        //Set Hostid value in pvValue
                        for (int j = 0; j < pHostid->nValueSize; ++j)
                            pHostid->pvValue[j] = (sbyte)HostidList[i].strValue[j];
                    }
                    else
                        return LMX_STATUS.LMX_INVALID_PARAMETER;
                    // Moves to the next native entry so the native buffer is walked in step with
                    // HostidList.
                    pHostid++;
                }//for
            }//if
            return LmxStat;
        }

        /// <summary>
        /// Unlike the custom hostid proc, a missing user callback yields LMX_NOT_IMPLEMENTED
        /// instead of success.
        /// </summary>
        private unsafe LMX_STATUS HostidCompareDelegateProc(global::LMX_KEY_HOSTID_TYPE eKeyHostidType, _LMX_HOSTID *pLicenseHostid, int nLicenseHostids, _LMX_HOSTID *pSystemHostid, int nSystemHostids)
        {
            if (m_HostidCompareUserCB == null)
                return LMX_STATUS.LMX_NOT_IMPLEMENTED;
            // Both native arrays are copied into managed arrays before the user sees them, so the
            // callback works only on copies.
            LMX_HOSTID[] copyLicenseHostid = LMX_HELPER.ConvertHostids(pLicenseHostid, nLicenseHostids);
            LMX_HOSTID[] copySystemHostid = LMX_HELPER.ConvertHostids(pSystemHostid, nSystemHostids);
            // The native key type is cast to the managed enum by value, so client 0 and server 1
            // must line up on both sides.
            return m_HostidCompareUserCB((LMX_KEY_HOSTID_TYPE)eKeyHostidType, copyLicenseHostid, copySystemHostid);
        }

        /// <summary>
        /// Every heartbeat proc follows one pattern: if a user callback is set, native strings
        /// become managed strings and the call is forwarded. pVendorData is never passed on; the
        /// user always receives null.
        /// </summary>
        unsafe private void HeartbeatConnectionLostDelegateProc(void *pVendorData, sbyte *szHost, int nPort, int nFailedHeartbeats)
        {
            if (m_HeartbeatConnectionLostUserCB != null)
                m_HeartbeatConnectionLostUserCB(null, new string(szHost), nPort, nFailedHeartbeats);
        }

        unsafe private void HeartbeatCheckoutFailureDelegateProc(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount, _LMX_STATUS LmxStat)
        {
            if (m_HeartbeatCheckoutFailureUserCB != null)
                m_HeartbeatCheckoutFailureUserCB(null, new string(szFeatureName), nUsedLicCount, (LMX_STATUS)LmxStat);
        }

        unsafe private void HeartbeatCheckoutSuccessDelegateProc(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount)
        {
            if(m_HeartbeatCheckoutSuccessUserCB != null)
                m_HeartbeatCheckoutSuccessUserCB(null, new string(szFeatureName), nUsedLicCount);
        }

        unsafe private void HeartbeatRetryFeatureDelegateProc(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount)
        {
            if (m_HeartbeatRetryFeatureUserCB != null)
                m_HeartbeatRetryFeatureUserCB(null, new string(szFeatureName), nUsedLicCount);
        }

        unsafe private void HeartbeatExitDelegateProc(void *pVendorData)
        {
            if (m_HeartbeatExitUserCB != null)
                m_HeartbeatExitUserCB(null);
        }

        //Dispose implementation shared by Dispose and the finalizer
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Runs Free on both the Dispose path and the finalizer path.
            Free();
        }

        //System.IDisposable
        //Public implementation of Dispose pattern callable by consumers
        public void Dispose()
        {
            //Dispose unmanged resources and suppress finalization
            Dispose(true);
            // After an explicit Dispose, the finalizer no longer runs, so Free is not reached a
            // second time that way.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// These are public static fields that are not readonly, so any code can change them.
        /// LMX_MAX_HOSTIDS and LMX_MAX_SHORT_STRING_LENGTH are read at call time by
        /// CustomHostidDelegateProc.
        /// </summary>
        static public uint LMX_MAX_LONG_STRING_LENGTH = 2048;
        static public uint LMX_MAX_SHORT_STRING_LENGTH = 256;
        static public uint LMX_MAX_VERY_LONG_STRING_LENGTH = 524288;
        /// <summary>
        /// Derived at type initialization: 256 * 32 = 8192.
        /// </summary>
        static public uint LMX_MAX_FIELD_LENGTH = (LMX_MAX_SHORT_STRING_LENGTH * 32);
        static public uint LMX_MIN_NAME_LENGTH = 1;
        static public uint LMX_MAX_NAME_LENGTH = 64;
        static public uint LMX_MIN_COUNT = 1;
        static public uint LMX_MAX_COUNT = 2147483647;  // 2^31-1
        static public uint LMX_MIN_VERSION = 0;
        static public uint LMX_MAX_VERSION = 9999;
        static public uint LMX_MAX_HOSTIDS = 16;
        static public uint LMX_SHARE_NONE = 0;
        static public uint LMX_SHARE_HOST = 1;
        static public uint LMX_SHARE_USER = 2;
        static public uint LMX_SHARE_TS = 256;
        static public uint LMX_MAX_BORROW_HOURS = 8760;
        static public uint LMX_MAX_GRACE_HOURS = 168;
        static public uint LMX_TYPE_LOCAL = 0;
        static public uint LMX_TYPE_NETWORK = 1;
        static public uint LMX_TYPE_BORROW = 2;
        static public uint LMX_TYPE_GRACE = 3;
        static public uint LMX_TYPE_TRIAL = 4;
        /// <summary>
        /// The values below are int rather than uint because three of them are negative.
        /// </summary>
        static public int LMX_ALL_LICENSES = 0;
        static public int LMX_UNLIMITED_COUNT = -1;
        static public int LMX_LOGICAL_CPU_COUNT = -2;
        static public int LMX_PHYSICAL_CPU_COUNT = -3;

        //Callback delegate typedefs

        //Custom Hostid Delegate BEGIN
        unsafe public delegate LMX_STATUS CustomHostidDelegate(_LMX_HOSTID *pHostid, int *npHostids);
        //User callback function definition
        public delegate LMX_STATUS CustomHostidCallBack(LMX_HOSTID[] pHostid, ref int npHostids);
        //Custom Hostid Delegate END

        //Custom Hostid compare delegate BEGIN
        unsafe public delegate LMX_STATUS HostidCompareDelegate(global::LMX_KEY_HOSTID_TYPE eKeyHostidType, _LMX_HOSTID *pLicenseHostid, int nLicenseHostids, _LMX_HOSTID *pSystemHostid, int nSystemHostids);
        //User callback function definition
        public delegate LMX_STATUS HostidCompareCallBack(LMX_KEY_HOSTID_TYPE eKeyHostidType, LMX_HOSTID[] pLicenseHostid, LMX_HOSTID[] pSystemHostid);
        //Custom Hostid compare delegate END

        //Heartbeat callbacks delegate BEGIN
        unsafe public delegate void HeartbeatConnectionLostDelegate(void *pVendorData, sbyte *szHost, int nPort, int nFailedHeartbeats);
        //User callback function definition
        public unsafe delegate void HeartbeatConnectionLostCallBack(ValueType pVendorData, string strHost, int nPort, int nFailedHeartbeats);

        /// <summary>
        /// Each native-signature delegate is paired with a user delegate. The native form takes raw
        /// pointers and _LMX_STATUS; the user form takes strings, LMX_STATUS and a ValueType slot.
        /// </summary>
        unsafe public delegate void HeartbeatCheckoutFailureDelegate(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount, _LMX_STATUS LmxStat);
        //User callback function definition
        public unsafe delegate void HeartbeatCheckoutFailureCallBack(ValueType pVendorData, string strFeatureName, int nUsedLicCount, LMX_STATUS LmxStat);

        unsafe public delegate void HeartbeatCheckoutSuccessDelegate(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount);
        //User callback function definition
        public delegate void HeartbeatCheckoutSuccessCallBack(ValueType pVendorData, string strFeatureName, int nUsedLicCount);
        
        unsafe public delegate void HeartbeatRetryFeatureDelegate(void *pVendorData, sbyte *szFeatureName, int nUsedLicCount);
        //User callback function definition
        public delegate void HeartbeatRetryFeatureCallBack(ValueType pVendorData, string strFeatureName, int nUsedLicCount);
        
        unsafe public delegate void HeartbeatExitDelegate(void *pVendorData);
        //User callback function definition
        public delegate void HeartbeatExitCallBack(ValueType pVendorData);
        //Heartbeat callbacks delegate END
    }

    //License configures LM-X checkout and checkin of a given feature
    //License uses LM-X licensing API
    public class LmxLicense : System.ComponentModel.License, System.IDisposable
    {
        /// <summary>
        /// Set to null by CheckinAndFree, which is what makes that method run at most once.
        /// </summary>
        LMX m_LMX;
        LMX_STATUS m_LmxStat;
        System.Type m_type;
        object m_instance;
        /// <summary>
        /// Kept from the licensed instance so Checkin uses the same feature name and count as
        /// Checkout.
        /// </summary>
        string m_strFeatureName;
        int m_nCount = 0;

        //Constructor
        //Performs LM-X Checkout
        public LmxLicense(System.Type type, object instance)
        {
            // Reads four private instance fields by exact name from the licensed type. The int
            // casts throw if nMajorVer, nMinorVer or nCount hold a value that is not an int.
            m_type = type;
            m_instance = instance;
            m_LMX = new LMX();

            //Get fields' values
            FieldInfo fiName = type.GetField("strFeatureName", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo fiMajorVer = type.GetField("nMajorVer", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo fiMinorVer = type.GetField("nMinorVer", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo fiCount = type.GetField("nCount", BindingFlags.NonPublic | BindingFlags.Instance);
            
            // If any of the four fields is missing, a LicenseException is thrown and no checkout
            // is tried.
            if(fiName != null && fiMajorVer != null && fiMinorVer !=null && fiCount != null)
            {
                m_strFeatureName = (string)fiName.GetValue(instance);
                m_nCount = (int)fiCount.GetValue(instance);

                //Checkout a feature
                m_LMX.Init();
                // Init runs before Checkout. Checkout's status is stored, not thrown, and
                // LmxLicenseProvider reads it through LmxStat to decide whether to return the
                // license.
                m_LmxStat = m_LMX.Checkout( m_strFeatureName, (int)fiMajorVer.GetValue(instance),
                                            (int)fiMinorVer.GetValue(instance), m_nCount );
            }//if
            else
            {
                throw new LicenseException(m_type, m_instance, "Unable to get fields' values!");
            }//else
        }

        /// <summary>
        /// Leaves m_LMX null, so Dispose on such an instance does nothing.
        /// </summary>
        public LmxLicense()
        {
        }

        //Finalizer. Called by Garbage Collector.
        ~LmxLicense()
        {
            // With false, Dispose(bool) does nothing, so checkin happens only through Dispose().
            Dispose(false);
        }

        //Checks the feature in and frees the LMX object
        private void CheckinAndFree()
        {
            // Makes repeat calls, and calls on a license built with the parameterless constructor,
            // do nothing.
            if (m_LMX == null)
                return;
            // Checkin runs before Free, while the LMX object still holds its native handle.
            m_LMX.Checkin(m_strFeatureName, m_nCount);
            m_LMX.Free();
            m_LMX = null;
        }

        //Dispose implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer leaves m_LMX alone: it may be finalized already, and its own
            // finalizer frees it.
            if (disposing)
                CheckinAndFree();
        }

        /// <summary>
        /// Sealed override of License.Dispose, so subclasses can change cleanup only through
        /// Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        //LicenseKey property
        public override string LicenseKey
        {
            get
            {
                // Constant text, the same for every instance.
                return "Licensed using LM-X";
            }
        }

        //Last checkout status property
        public LMX_STATUS LmxStat
        {
            get
            {
                // Status from the constructor's Checkout. A license built with the parameterless
                // constructor keeps the default, 0, which reads as LMX_SUCCESS.
                return m_LmxStat;
            }
        }
    }
}
