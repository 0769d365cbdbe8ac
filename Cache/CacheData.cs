/*
 * Stores a DataTable in the shared HttpRuntime cache under a caller-supplied string key, replacing
 * any earlier entry under that key. Entries use a ten-minute sliding expiration, and an enum lists
 * named cache categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Caching;

namespace GARLADOR.Cache
{
    public static class CacheData
    {
        public static void Load(string CacheType, DataTable DT)
        {
            // A null table leaves any existing entry under the key untouched.
            if (null != DT)
            {
                Program.Cache.Remove(CacheType);
                // A sliding expiration removes the entry once it has gone ten minutes without
                // being read.
                Program.Cache.Insert(CacheType, DT, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(10));
            }
        }
    }
    public enum CacheType
    {
        Patient,
        Prescriber,
        Drug,
        Family,
        Insurance,
        Dig,
        RxNo,
        DeliveryDriver,
        Vendor,
        Master,
        NursingHome,
        Pharmacy,
        User,
        Profile
    }
}
