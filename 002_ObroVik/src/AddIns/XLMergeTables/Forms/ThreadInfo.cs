/*
 * Copies the five registration and trial fields of an AdxThreadInfo into a value-type struct.
 * Every field is assigned a default first, as a struct constructor must assign all fields, so a
 * null info yields false flags, zero trial days and empty strings.
 */
using System;
using ObroVik.MSO;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    internal struct ThreadInfo
    {
        internal bool RegisteredVersion;
        internal bool ActivatedVersion;
        internal int TrialDays;
        internal string InfRec;
        internal string DataPtr;

        internal ThreadInfo(AdxThreadInfo info)
        {
            RegisteredVersion = false;
            ActivatedVersion = false;
            TrialDays = 0;
            InfRec = String.Empty;
            DataPtr = String.Empty;
            if (info != null)
            {
                RegisteredVersion = info.RegisteredVersion;
                ActivatedVersion = info.ActivatedVersion;
                TrialDays = info.TrialDays;
                InfRec = info.InfRec;
                DataPtr = info.DataPtr;
            }
        }    
    }    
}
