using System.Collections.Generic;

namespace SelroVik
{
    /// <summary>
    /// Managed copy of one connected user, with the leases it holds and the entries it waits on in
    /// queues.
    /// </summary>
    public class LMX_CLIENT_USER
    {
        /// <summary>
        /// The four text fields are 257 bytes apart, at 0, 257, 514 and 771.
        /// </summary>
        public unsafe LMX_CLIENT_USER(_LMX_CLIENT_USER* pUser)
        {
            strIP = new string((sbyte*)pUser);
            strUsername = new string((sbyte*)pUser + 257);
            strHostname = new string((sbyte*)pUser + 514);
            strLoginTime = new string((sbyte*)pUser + 771);

            // Both lists are always created, so a user with no leases or queue entries gets empty
            // lists rather than null.
            pLeaseList = new List<LMX_CLIENT_LEASE>();
            pQueueList = new List<LMX_CLIENT_QUEUE>();

            // The head of the native lease chain is a pointer stored at 1028 (aligned to 1032 with
            // 8-byte pointers); null means the user holds no leases.
            _LMX_CLIENT_LEASE* pLease = *(_LMX_CLIENT_LEASE**)((sbyte*)pUser + 1024 + sizeof(void*));
            if (null != pLease)
            {
                do
                {
                    pLeaseList.Add(new LMX_CLIENT_LEASE(pLease));
                    // Each lease keeps its next pointer at 1872; the walk ends on null, so a chain
                    // that loops back on itself never ends.
                    pLease = *(_LMX_CLIENT_LEASE**)((sbyte*)pLease + 1872);
                } while (null != pLease);
            }

            // The head of the queue chain is stored right after the lease head pointer: at 1032,
            // or 1040 with 8-byte pointers.
            _LMX_CLIENT_QUEUE* pQueue = *(_LMX_CLIENT_QUEUE**)((sbyte*)pUser + 1024 + 2 * sizeof(void*));
            if (null != pQueue)
            {
                do 
                {
                    pQueueList.Add(new LMX_CLIENT_QUEUE(pQueue));

                    // Each queue entry keeps its next pointer at 332, or 336 with 8-byte pointers.
                    pQueue = *(_LMX_CLIENT_QUEUE**)((sbyte*)pQueue + 328 + sizeof(void*));
                } while (null != pQueue);
            }
 
        }

        /// <summary>
        /// Leaves both lists null.
        /// </summary>
        public LMX_CLIENT_USER()
        {
        }

        private List<LMX_CLIENT_LEASE> pLeaseList;
        private List<LMX_CLIENT_QUEUE> pQueueList;    
       

        #region property or getter/setter
        /// strIP
        private string strIP_;
        public string strIP
        {
            get { return strIP_; }
            set { strIP_ = value; }
        }

        /// strUsername
        private string strUsername_;
        public string strUsername
        {
            get { return strUsername_; }
            set { strUsername_ = value; }
        }

        /// strHostname
        private string strHostname_;
        public string strHostname
        {
            get { return strHostname_; }
            set { strHostname_ = value; }
        }

        /// strLoginTime
        private string strLoginTime_;
        public string strLoginTime
        {
            get { return strLoginTime_; }
            set { strLoginTime_ = value; }
        }

        public List<LMX_CLIENT_LEASE> LeaseList
        {
            get { return pLeaseList; }
            set { pLeaseList = value; }
        } 

        public List<LMX_CLIENT_QUEUE> QueueList
        {
            get { return pQueueList; }
            set { pQueueList = value; }
        }
        
        #endregion
    };
}
