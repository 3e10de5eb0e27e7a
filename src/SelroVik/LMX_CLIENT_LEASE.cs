/*
 * Copies one native lease record into a managed object. The pointer constructor reads
 * null-terminated strings and one int from fixed byte offsets, and the parameterless constructor
 * leaves every property at its default.
 */
namespace SelroVik
{
    public class LMX_CLIENT_LEASE
    {
        /// <summary>
        /// The record must stay readable while this runs. Each string is read up to its first zero
        /// byte, and the pointer is not kept after construction.
        /// </summary>
        public unsafe LMX_CLIENT_LEASE(_LMX_CLIENT_LEASE* pLease)
        {
            strFeatureName = new string((sbyte*)pLease);            
            strUniqueID = new string((sbyte*)pLease + 65);            
            // The count is a native-endian 4-byte int at byte 324, directly before the checkout
            // time text at 328.
            nLeaseCount = *(int*)((sbyte*)pLease + 324);      
            strCheckoutTime = new string((sbyte*)pLease + 328);       
            // The expiry text begins 257 bytes after the checkout time (328 + 257 = 585).
            strBorrowExpireTime = new string((sbyte*)pLease + 585);          
        }

        /// <summary>
        /// Leaves all strings null and the count 0, for callers that fill the properties through
        /// the setters.
        /// </summary>
        public LMX_CLIENT_LEASE()
        {
        }

        /// strFeatureName
        private string strFeatureName_;
        public string strFeatureName
        {
            get { return strFeatureName_; }
            set { strFeatureName_ = value; }
        }
        
        /// strUniqueID
        private string strUniqueID_;
        public string strUniqueID
        {
            get { return strUniqueID_; }
            set { strUniqueID_ = value; }
        }
        
        /// nLeaseCount
        private int nLeaseCount_;
        public int nLeaseCount
        {
            get { return nLeaseCount_; }
            set { nLeaseCount_ = value; }
        }
        
        /// strCheckoutTime
        private string strCheckoutTime_;
        public string strCheckoutTime
        {
            get { return strCheckoutTime_; }
            set { strCheckoutTime_ = value; }
        }
        
        /// strBorrowExpireTime
        private string strBorrowExpireTime_;
        public string strBorrowExpireTime
        {
            get { return strBorrowExpireTime_; }
            set { strBorrowExpireTime_ = value; }
        }
    };
}
