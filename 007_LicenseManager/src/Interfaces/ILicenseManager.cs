/*
 * Contract the application uses to load and store license state, enter a serial or subscription
 * code, read trial and subscription days, and get the device-derived activation key.
 * Implementations are disposable and raise events when the key or the registration information
 * changes.
 */
using System;
using System.Security.Cryptography;

namespace LicenseManager.Interfaces
{
    public interface ILicenseManager : IDisposable
    {
        String ActivationKey
        {
            get;
        }

        String FrendlyActivationKey
        {
            get;
        }

        String GetSerialKey();

        bool IsLocked();

        bool IsTrialVersion();

        bool IsTrialOnly();

        bool IsUnLocket();

        bool HasTrialPeriod();

        void LoadState();

        bool SetSerialKey(String value);

        void StoreState();

        int TrialDaysCount();

        int UsingDaysCount();

        bool IsSubscriptionState();

        DateTime SubscriptionEndDateTime
        {
            get;
        }
        event ChangedActivationKeyHandler ChangedAcrivationKey;
        event EventHandler ChangedRegistrationInf;
    }
}
