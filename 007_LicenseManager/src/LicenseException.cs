/*
 * Exception the license code throws for unreadable or invalid license data, optionally wrapping
 * the underlying cause.
 */
using System;

namespace LicenseManager
{
    public class LicenseException: Exception
    {
        public LicenseException(String msg)
            : base(msg)
        {
        }
        public LicenseException(String msg, Exception e)
            : base(msg, e)
        {
        }
    }
}
