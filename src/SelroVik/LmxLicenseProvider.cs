using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SelroVik
{
    //LicenseProvider fetches the license object of a given product (assembly) specific for a particular type.
    public class LmxLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// allowExceptions is ignored; a failed checkout returns null instead of throwing.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, [MarshalAs(UnmanagedType.U1)] bool allowExceptions)
        {
            //LM-X Checkout via LmxLicense
            LmxLicense license = new LmxLicense(type, instance);
            if (license.LmxStat == LMX_STATUS.LMX_SUCCESS)
                return license;
            else
                return null;
        }
    }
}
