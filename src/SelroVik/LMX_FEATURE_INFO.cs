/*
 * Builds a managed copy of one native feature record, reading zero-terminated text and ints at
 * fixed byte offsets from its start. Host id blocks go to LMX_HELPER.ConvertHostids, and the time
 * zone ints are copied into a new managed array. LMX_LICENSE_INFO calls the pointer constructor
 * once per node while walking its feature chain. The parameterless constructor builds an empty
 * object instead. Most members are plain get/set properties over private backing fields;
 * nBlacklisted is a public field.
 */
namespace SelroVik
{
    /// <summary>
    /// Managed snapshot of one native feature record, built by reading fields at fixed byte offsets
    /// from the record's start.
    /// </summary>
    public class LMX_FEATURE_INFO
    {
        #region public

        /// <summary>
        /// Every offset below is tied to the native record layout; the constructor reads from pFI
        /// only, so the record must stay valid until it returns.
        /// </summary>
        public unsafe LMX_FEATURE_INFO(_LMX_FEATURE_INFO* pFI)
        {
                // Text fields are zero-terminated single-byte strings converted with the default
                // code page.
                strFeatureName = new string((sbyte*)pFI);
                // The vendor name sits after a 65-byte feature name field.
                strVendorName = new string((sbyte*)pFI + 65);
                // Date fields are 257 bytes apart: 130, 387, 644, 901, 1158, 1415, 1672.
                strStartDate = new string((sbyte*)pFI + 130);
                // Each text field is read up to its first zero byte. A field with no zero inside
                // its 257 bytes would carry on into the next field's text.
                strEndDate = new string((sbyte*)pFI + 387);

                // 644 is 387 + 257, continuing the same date stride.
                strActualExpireTime = new string((sbyte*)pFI + 644);
                strMaintenanceStartDate = new string((sbyte*)pFI + 901);
                strMaintenanceEndDate = new string((sbyte*)pFI + 1158);
                strIssuedDate = new string((sbyte*)pFI + 1415);
                // The platforms field also spans 257 bytes, since the comment block starts at 1672
                // + 257 = 1929.
                strPlatforms = new string((sbyte*)pFI + 1672);

                // The integer block begins at 59280 and holds eight ints at steps of four, up to
                // 59308.
                nAvailableLicCount = *(int*)((sbyte*)pFI + 59280);
                // Each int follows the previous one by four bytes: 59284, 59288 and so on through
                // 59308.
                nUsedLicCount = *(int*)((sbyte*)pFI + 59284);
                nMajorVer = *(int*)((sbyte*)pFI + 59288);
                nMinorVer = *(int*)((sbyte*)pFI + 59292);
                nSoftLimit = *(int*)((sbyte*)pFI + 59296);
                nShareCode = *(int*)((sbyte*)pFI + 59300);
                // Casting an int to the enum does not check it, so a value with no named member is
                // stored unchanged.
                eLicenseType = (LMX_LICENSE_TYPE)(*(int*)((sbyte*)pFI + 59304));
                nKeyType = *(int*)((sbyte*)pFI + 59308);
      
                // The path field runs from 59312 to the host id counts at 59576, a width of 264
                // bytes.
                strPath = new string((sbyte*)pFI + 59312);
                // Both counts are read before the conversions below, which use them as array
                // lengths. Each count must be at most 16 to stay inside its own 12544-byte block.
                nClientLicenseHostids = *(int*)((sbyte*)pFI + 59576);
                nServerLicenseHostids = *(int*)((sbyte*)pFI + 59580);
                
                // Client host id records begin at 59584; with the 784-byte stride the server block
                // at 72128 leaves room for 16 entries, since 59584 + 16 * 784 = 72128.
                ClientLicenseHostid = LMX_HELPER.ConvertHostids((_LMX_HOSTID*)((sbyte*)pFI + 59584),nClientLicenseHostids);
                
                // Server host id records likewise leave 16 * 784 = 12544 bytes before 84672.
                ServerLicenseHostid = LMX_HELPER.ConvertHostids((_LMX_HOSTID*)((sbyte*)pFI + 72128), nServerLicenseHostids);


                // 84672 is 72128 + 12544, the first byte after the server host id block.
                nHoldSeconds = *(int*)((sbyte*)pFI + 84672);
                nMinCheckoutSeconds = *(int*)((sbyte*)pFI + 84676);
                nBorrowHours = *(int*)((sbyte*)pFI + 84680);
                nGraceHours = *(int*)((sbyte*)pFI + 84684);
                
                // nActualBorrowHours sits at 84688, directly after nGraceHours at 84684.
                nActualBorrowHours = *(int*)((sbyte*)pFI + 84688);

                // The unique id field runs from 84692 up to the int at 84952, a width of 260
                // bytes.
                strUniqueID = new string((sbyte*)pFI + 84692);
                // The text fields are not read in address order; options at 34701 and serial at
                // 42894 sit between the comment block starting at 1929 and the key at 51087.
                strOptions = new string((sbyte*)pFI + 34701);
                // The serial field at 42894 is 34701 + 8193, so options and serial share the
                // 8193-byte stride of the comment block.
                strSN = new string((sbyte*)pFI + 42894);        

                // Comment, data, licensee and key comment fields are each 8193 bytes apart: 1929,
                // 10122, 18315, 26508.
                strComment = new string((sbyte*)pFI + 1929);
                strData = new string((sbyte*)pFI + 10122);
                strLicensee = new string((sbyte*)pFI + 18315);
                strKeyComment = new string((sbyte*)pFI + 26508);
                // The key field at 51087 is 42894 + 8193. It ends at 51087 + 8193 = 59280, where
                // the integer block begins.
                strKey = new string((sbyte*)pFI + 51087);

                // Five ints follow at four-byte steps, 84952 to 84968, and the time zone array
                // begins right after at 84972.
                nSystemClockCheck = *(int*)((sbyte*)pFI + 84952);
                nHostidLicenseMatchRate = *(int*)((sbyte*)pFI + 84956);
                nHostidActualMatchRate = *(int*)((sbyte*)pFI + 84960);
                nUserBasedCount = *(int*)((sbyte*)pFI + 84964);
                nHostBasedCount = *(int*)((sbyte*)pFI + 84968);
                
                // The time zone count is read at 85996, after the array it describes; the array
                // itself starts at 84972.
                int nTimeZones = *(int*)((sbyte*)pFI + 85996);
                // A count of zero gives an empty array, and a negative count throws here.
                int[] arrTimeZones = new int[nTimeZones];
                
                // The array region spans 84972 to 85996, which is 1024 bytes or 256 ints. The
                // count must be at most 256, or the copy runs into the count field and beyond.
                int* pTz = (int*)((sbyte*)pFI + 84972);
                // Copies one int per time zone, advancing four bytes each step.
                for (int i = 0; i < nTimeZones; ++i)
                {
                    // Each element is copied by value, so the managed array does not depend on the
                    // native memory afterwards.
                    arrTimeZones[i] = *pTz;
                    pTz++;
                }
                // The property receives the freshly built array. For a count of 3, it holds the
                // ints at 84972, 84976 and 84980.
                sTimeZones = arrTimeZones;
                // nTimeZonesCount is read from the same field as the array length, so it equals
                // sTimeZones.Length.
                nTimeZonesCount = *(int*)((sbyte*)pFI + 85996);

                // nTrialUses sits at 86000, just after the four-byte count at 85996.
                nTrialUses = *(int*)((sbyte*)pFI + 86000);

                // nBlacklisted at 86004 is the last field read. It is assigned straight to the
                // public field, since it has no property.
                nBlacklisted = *(int*)((sbyte*)pFI + 86004);
        }

        /// <summary>
        /// Leaves every field at its default so callers can fill the object by hand.
        /// </summary>
        public LMX_FEATURE_INFO()
        {
        }
        #endregion
        /// <summary>
        /// None of the backing fields has an initializer. After the parameterless constructor,
        /// every string and array member is null rather than empty, and every int is zero.
        /// </summary>
        private string strFeatureName_;
        private string strVendorName_;
        private string strStartDate_;
        private string strEndDate_;

        private string strActualExpireTime_;
        private string strMaintenanceStartDate_;
        private string strMaintenanceEndDate_;
        private string strIssuedDate_;
        private string strPlatforms_;
        private string strComment_;
        private string strData_;
        private string strLicensee_;
        private string strKeyComment_;
        private string strKey_;

        private string strOptions_;
        private string strSN_;

        private int nAvailableLicCount_;
        private int nUsedLicCount_;
        private int nMajorVer_;
        private int nMinorVer_;
        private int nSoftLimit_;
        private int nShareCode_;
        private LMX_LICENSE_TYPE eLicenseType_;
        private int nKeyType_;
        private string strPath_;
        private int nClientLicenseHostids_;
        private int nServerLicenseHostids_;

        /// <summary>
        /// After the pointer constructor these arrays are never null, because ConvertHostids always
        /// allocates one, possibly empty. After the parameterless constructor they stay null.
        /// </summary>
        private LMX_HOSTID[] ClientLicenseHostid_;
        private LMX_HOSTID[] ServerLicenseHostid_;

        private int nHoldSeconds_;
        private int nMinCheckoutSeconds_;
        private int nBorrowHours_;
        private int nGraceHours_;
        private int nActualBorrowHours_;
        private string strUniqueID_;

        private int nSystemClockCheck_;
        private int nHostidLicenseMatchRate_;
        private int nHostidActualMatchRate_;
        private int nUserBasedCount_;
        private int nHostBasedCount_;

        /// <summary>
        /// The array and its count are stored separately. Setting one through its property does not
        /// update the other.
        /// </summary>
        private int[] sTimeZones_;
        private int nTimeZonesCount_;
        private int nTrialUses_;

        /// <summary>
        /// As a public field, nBlacklisted is read and written directly, without a property.
        /// </summary>
        public int nBlacklisted;

        #region

        /// <summary>
        /// Every property below stores and returns the value as given, with no checks, so a setter
        /// accepts null or any int.
        /// </summary>
        public string strFeatureName
        {
            get { return strFeatureName_; }
            set { strFeatureName_ = value; }
        }

        public string strVendorName
        {
            get { return strVendorName_; }
            set { strVendorName_ = value; }
        }
        public string strStartDate
        {
            get { return strStartDate_; }
            set { strStartDate_ = value; }
        }

        public string strEndDate
        {
            get { return strEndDate_; }
            set { strEndDate_ = value; }
        }

        public string strActualExpireTime
        {
            get { return strActualExpireTime_; }
            set { strActualExpireTime_ = value; }
        }
        public string strMaintenanceStartDate
        {
            get { return strMaintenanceStartDate_; }
            set { strMaintenanceStartDate_ = value; }
        }

        public string strMaintenanceEndDate
        {
            get { return strMaintenanceEndDate_; }
            set { strMaintenanceEndDate_ = value; }
        }
        public string strIssuedDate
        {
            get { return strIssuedDate_; }
            set { strIssuedDate_ = value; }
        }
        public string strPlatforms
        {
            get { return strPlatforms_; }
            set { strPlatforms_ = value; }
        }
        public string strComment
        {
            get { return strComment_; }
            set { strComment_ = value; }
        }
        public string strData
        {
            get { return strData_; }
            set { strData_ = value; }
        }
        public string strLicensee
        {
            get { return strLicensee_; }
            set { strLicensee_ = value; }
        }
        public string strKeyComment
        {
            get { return strKeyComment_; }
            set { strKeyComment_ = value; }
        }
        public string strKey
        {
            get { return strKey_; }
            set { strKey_ = value; }
        }

        public string strOptions
        {
            get { return strOptions_; }
            set { strOptions_ = value; }
        }
        public string strSN
        {
            get { return strSN_; }
            set { strSN_ = value; }
        } 

        public int nAvailableLicCount
        {
            get { return nAvailableLicCount_; }
            set { nAvailableLicCount_ = value; }
        }
        public int nUsedLicCount
        {
            get { return nUsedLicCount_; }
            set { nUsedLicCount_=value; }
        }
        public int nMajorVer
        {
            get { return nMajorVer_; }
            set { nMajorVer_=value; }
        }
        public int nMinorVer
        {
            get { return nMinorVer_; }
            set { nMinorVer_=value; }
        }
        public int nSoftLimit
        {
            get { return nSoftLimit_; }
            set { nSoftLimit_=value; }
        }
        public int nShareCode
        {
            get { return nShareCode_; }
            set { nShareCode_=value; }
        }
        public LMX_LICENSE_TYPE eLicenseType
        {
            get { return eLicenseType_; }
            set { eLicenseType_=value; }
        }
        public int nKeyType
        {
            get { return nKeyType_; }
            set { nKeyType_=value; }
        }
        public string strPath
        {
            get { return strPath_; }
            set { strPath_=value; }
        }
        public int nClientLicenseHostids
        {
            get { return nClientLicenseHostids_; }
            set { nClientLicenseHostids_=value; }
        }
        public int nServerLicenseHostids
        {
            get { return nServerLicenseHostids_; }
            set { nServerLicenseHostids_=value; }
        }
        /// <summary>
        /// The getter returns the stored array itself, so changes a caller makes to its elements
        /// are visible through this object. Assigning a new array does not change
        /// nClientLicenseHostids.
        /// </summary>
        public LMX_HOSTID[] ClientLicenseHostid
        {
            get { return ClientLicenseHostid_; }
            set { ClientLicenseHostid_=value; }
        }
        /// <summary>
        /// Like the client array, this one is returned by reference and has no link to
        /// nServerLicenseHostids once set by hand.
        /// </summary>
        public LMX_HOSTID[] ServerLicenseHostid
        {
            get { return ServerLicenseHostid_; }
            set { ServerLicenseHostid_=value; }
        }

        public int nHoldSeconds
        {
            get { return nHoldSeconds_; }
            set { nHoldSeconds_=value; }
        }
        public int nMinCheckoutSeconds
        {
            get { return nMinCheckoutSeconds_; }
            set { nMinCheckoutSeconds_=value; }
        }
        public int nBorrowHours
        {
            get { return nBorrowHours_; }
            set { nBorrowHours_=value; }
        }
        public int nGraceHours
        {
            get { return nGraceHours_; }
            set { nGraceHours_=value; }
        }
        public int nActualBorrowHours
        {
            get { return nActualBorrowHours_; }
            set { nActualBorrowHours_=value; }
        }
        public string strUniqueID
        {
            get { return strUniqueID_; }
            set { strUniqueID_=value; }
        }

        public int nSystemClockCheck
        {
            get { return nSystemClockCheck_; }
            set { nSystemClockCheck_=value; }
        }
        public int nHostidLicenseMatchRate
        {
            get { return nHostidLicenseMatchRate_; }
            set { nHostidLicenseMatchRate_=value; }
        }
        public int nHostidActualMatchRate
        {
            get { return nHostidActualMatchRate_; }
            set { nHostidActualMatchRate_=value; }
        }
        public int nUserBasedCount
        {
            get { return nUserBasedCount_; }
            set { nUserBasedCount_=value; }
        }
        public int nHostBasedCount
        {
            get { return nHostBasedCount_; }
            set { nHostBasedCount_=value; }
        }
        /// <summary>
        /// The getter returns the same array instance, so writing to its elements changes this
        /// object's time zones.
        /// </summary>
        public int[] sTimeZones
        {
            get { return sTimeZones_; }
            set { sTimeZones_=value; }
        }
        /// <summary>
        /// A hand-set count can differ from sTimeZones.Length; only the pointer constructor makes
        /// them equal.
        /// </summary>
        public int nTimeZonesCount
        {
            get { return nTimeZonesCount_; }
            set { nTimeZonesCount_=value; }
        }
        public int nTrialUses
        {
            get { return nTrialUses_; }
            set { nTrialUses_ = value; }
        }

        #endregion
    }
}
