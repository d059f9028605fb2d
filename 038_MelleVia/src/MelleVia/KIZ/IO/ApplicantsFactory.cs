/*
 * Builds a new DB.Organization from either applicant shape, flags it as external and a GISM
 * member, and stamps the sync time. Only an ApplicantFromGISM also supplies ExternalId, role flags
 * and lock details.
 */
using System;

namespace MelleVia.KIZ.IO
{    
    public static class ApplicantsFactory
    {


        public static DB.Organization Create(this IApplicantFromGISM item)
        {

            var org = new DB.Organization();
            org.IsFromExternalSource = true;

            // A null item fails here with NullReferenceException, before anything is returned.
            org.DocRegNumber = item.DocRegNumber;
            org.Address = item.Address;
            org.FullName = item.Name;
            org.GLN = item.GLN;
            org.INN = item.INN;
            org.KPP = item.KPP;

            // Local time, not UTC.
            org.LastSyncDateTime = DateTime.Now;

            org.IsGISMMember = true;

            // Hints skip this block, so those fields keep their defaults.
            if (item is ApplicantFromGISM Itm)
            {
                org.ExternalId = Itm.id;
                org.IsEmitent = Itm.IsEmitent;
                org.IsImporter = Itm.IsImporter;
                org.IsProducer = Itm.IsProducer;
                org.IsRetail = Itm.IsRetail;
                org.IsLocked = Itm.IsLocked;
                org.IsWholesaler = Itm.IsWholesaler;
                org.LockDate = Itm.LockedDate;
            }

            return org;

        }



    }
}
