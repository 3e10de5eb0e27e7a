/*
 * Turns a native array of host ID records into managed LMX_HOSTID objects, one per record, copying
 * the type, description and value of each.
 */
using System;

namespace SelroVik
{           
    internal class LMX_HELPER
    {
        unsafe public static LMX_HOSTID[] ConvertHostids(_LMX_HOSTID* LmxHostid,Int32 nHostids)
        {
            LMX_HOSTID[] arrHostid = new LMX_HOSTID[nHostids];

            _LMX_HOSTID* pHi = LmxHostid;
            for (int i = 0; i < nHostids ; ++i )               
            {
                arrHostid[i] = new LMX_HOSTID();
                arrHostid[i].eHostidType = (LMX_HOSTID_TYPE)(*(int*)pHi);

                sbyte* pHidDesc=(sbyte*) pHi + 4;
                arrHostid[i].strDescription = new string(pHidDesc);
    
                // The value begins at byte 261: 4 bytes of type plus 257 bytes of description.
                sbyte* pHidValue=(sbyte*) pHi + (257+4);
                arrHostid[i].strValue = new string(pHidValue);
                
                // Moves to the next record using a fixed 784-byte stride. A count of 0 returns an
                // empty array.
                pHi = (_LMX_HOSTID*)((sbyte*)pHi + 784);
            }

            return arrHostid;
        }
    }
}
