/*
 * Builds a managed snapshot of native license information. Scalar fields are copied from fixed
 * byte offsets, then two null-terminated linked chains are walked, one of features and one of
 * users, and each node is converted into its managed type. Each user node walks its own lease and
 * queue chains in turn, so one construction copies the whole tree. The parameterless constructor
 * leaves both lists null.
 */
using System.Collections.Generic;

namespace SelroVik
{
    public class LMX_LICENSE_INFO
    {
        public unsafe LMX_LICENSE_INFO(_LMX_LICENSE_INFO* pLicenseInfo)
        {
            // The path text starts at byte 4, after the license type int that sits at byte 0.
            strPath = new string((sbyte*)pLicenseInfo + 4);
           
            // The port and status are 4-byte ints read from 2060 and 2056, both after the path
            // text region.
            nPort = *(int*)((sbyte*)pLicenseInfo + 2060);
            eLicenseType = (LMX_LICENSE_TYPE)(*(int*)pLicenseInfo);
              
            strVendorName = new string((sbyte*)pLicenseInfo + 2064);
            // The version text begins 257 bytes after the vendor name (2064 + 257 = 2321).
            strVersion = new string((sbyte*)pLicenseInfo + 2321);
            nServerUptimeSeconds = *(int*)((sbyte*)pLicenseInfo + 2580);
            LmxStat = (LMX_STATUS)(*(int*)((sbyte*)pLicenseInfo + 2056));
              
            pFeatureList = new List<LMX_FEATURE_INFO>();
            pUserList = new List<LMX_CLIENT_USER>();
         
            // The feature chain head is a pointer at byte 2584. When it is null, FeatureList stays
            // empty rather than null.
            _LMX_FEATURE_INFO* pFeature = *(_LMX_FEATURE_INFO**)((sbyte*)pLicenseInfo + 2584);
            if (null != pFeature)
            {
                do
                {
                    pFeatureList.Add(new LMX_FEATURE_INFO(pFeature));

                    // Each feature node stores its next pointer at byte 86016. No count bounds the
                    // loop, so the chain must end in a null pointer.
                    pFeature = *(_LMX_FEATURE_INFO**)((sbyte*)pFeature + 86016);
                } while (null != pFeature);
            }

            // The head pointer of the user chain follows the feature head: at 2588 with 4-byte
            // pointers, 2592 with 8-byte ones.
            _LMX_CLIENT_USER* puser = *(_LMX_CLIENT_USER**)((sbyte*)pLicenseInfo + 2584 + sizeof(void*));
            if (null != puser)
            {
                do
                {
                    pUserList.Add(new LMX_CLIENT_USER(puser));

                    // Each user record keeps its next pointer at 1040 (1056 with 8-byte pointers);
                    // the walk stops at the first null.
                    puser = *(_LMX_CLIENT_USER**)((sbyte*)puser + 1024 + 4 * sizeof(void*));
                } while (null != puser);
            }          
        }

        /// <summary>
        /// Leaves every string and both lists null, so FeatureList and UserList must be assigned
        /// before callers enumerate them.
        /// </summary>
        public LMX_LICENSE_INFO()
        {
        }

        #region private

        private LMX_LICENSE_TYPE eLicenseType_;
        private string strPath_;
        private int nPort_;
        private string strVendorName_;
        private string strVersion_;
        private int nServerUptimeSeconds_;
        private LMX_STATUS LmxStat_;
        private List<LMX_FEATURE_INFO> pFeatureList;
        private List<LMX_CLIENT_USER> pUserList; 

        #endregion

        public LMX_LICENSE_TYPE eLicenseType
        {
            get { return eLicenseType_; }
            set { eLicenseType_ = value; }
        }

        public string strPath
        {
            get { return strPath_; }
            set { strPath_ = value; }
        }

        public int nPort
        {
            get { return nPort_; }
            set { nPort_ = value; }
        }

        public string strVendorName
        {
            get { return strVendorName_; }
            set { strVendorName_ = value; }
        }

        public string strVersion
        {
            get { return strVersion_; }
            set { strVersion_ = value; }
        }

        public int nServerUptimeSeconds
        {
            get { return nServerUptimeSeconds_; }
            set { nServerUptimeSeconds_ = value; }
        }

        public LMX_STATUS LmxStat
        {
            get { return LmxStat_; }
            set { LmxStat_ = value; }
        }

        public List<LMX_FEATURE_INFO> FeatureList
        {
            get { return pFeatureList; }
            set { pFeatureList = value; }
        }

        public List<LMX_CLIENT_USER> UserList
        {
            get { return pUserList; }
            set { pUserList = value; }
        }
    };
}
