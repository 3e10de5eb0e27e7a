/*
 * Holds one host ID as plain settable properties (type, description text and value text), which
 * LMX_HELPER.ConvertHostids fills from native records.
 */
namespace SelroVik
{
    public class LMX_HOSTID
    {
        private LMX_HOSTID_TYPE eHostidType_;
        private string strDescription_;
        private string strValue_;

        public LMX_HOSTID_TYPE eHostidType
        {
            get { return eHostidType_; }
            set { eHostidType_ = value; }
        }

        public string strDescription
        {
            get { return strDescription_; }
            set { strDescription_ = value; }
        }

        public string strValue
        {
            get { return strValue_; }
            set { strValue_ = value; }
        }
    }
}
