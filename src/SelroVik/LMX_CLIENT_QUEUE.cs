/*
 * Copies one native queue entry into a managed object: the feature name from byte 0, an int count
 * from byte 68 and the queue time text from byte 72.
 */
namespace SelroVik
{
    public class LMX_CLIENT_QUEUE
    {
        public unsafe LMX_CLIENT_QUEUE(_LMX_CLIENT_QUEUE* pQueue)
        {
            strFeatureName = new string((sbyte*)pQueue);            
            // The count's four bytes end right where the time text at 72 begins.
            nQueueCount = *(int*)((sbyte*)pQueue + 68);          
            strQueueTime = new string((sbyte*)pQueue + 72);      
        }

        /// <summary>
        /// Leaves both strings null and the count 0.
        /// </summary>
        public LMX_CLIENT_QUEUE()
        {
        }

        /// strFeatureName
        private string strFeatureName_;
        public string strFeatureName
        {
            get { return strFeatureName_; }
            set { strFeatureName_ = value; }
        }
               
        /// nQueueCount
        private int nQueueCount_;
        public int nQueueCount
        {
            get { return nQueueCount_; }
            set { nQueueCount_ = value; }
        }
        
        /// strQueueTime
        private string strQueueTime_;
        public string strQueueTime
        {
            get { return strQueueTime_; }
            set { strQueueTime_ = value; }
        }
    };
}
