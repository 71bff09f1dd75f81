/*
 * Decides whether the licensed suite may run, based on the shared Locker.Instance state, and
 * prompts for a serial through a handler when it is not unlocked; the parameterless Load uses the
 * registration dialog as that handler.
 */
using System;
using MivaTroEnviromentConfig;

namespace EnvironmentConfig.License
{
    public delegate bool LicenseEnterHandler();

    public class SuiteLicenseProvider
    {
        public SuiteLicenseProvider()
        {
        }

        public bool Load()
        {
            LicenseEnterHandler licenseEnterHandler = new LicenseEnterHandler(DialogHelper.EnterSerial);

            return Load(licenseEnterHandler);
        }

        public bool Load(LicenseEnterHandler licenseEnterHandler)
        {
            if (licenseEnterHandler == null)
            {
                throw new ArgumentException("licenseEnterHandler can not be null");
            }

            // A using-days count of 0 or 1 returns true before any lock check or prompt.
            if (Locker.Instance.UsingDaysCount() >= 0 && Locker.Instance.UsingDaysCount() <= 1)
            {
                return true;
            }

            if (false == Locker.Instance.IsUnLocked())
            {
                //try dialog,if ok
                licenseEnterHandler();
                // The handler's return value is not used; only the Locker's state after the prompt
                // decides the result.
                if (Locker.Instance.IsLocked() == true)
                {
                    return false;
                }
                return true;
            }

            if (Locker.Instance.IsLocked() == true)
            {
                return false;
            }

            return true;
        }
    }
}
