using System;

namespace EnvironmentConfig.License
{
    public delegate void ChangedRegisterInfoHandler(object sender, EventArgs e);

    /// <summary>
    /// The suite's licence state, as the dialogs and the start-up check read it.
    /// </summary>
    public interface ILocker
    {
        event ChangedRegisterInfoHandler ChangedRegisterInfo;

        /// <summary>The code the user hands in to get a key: the device owner name.</summary>
        string ActivationKey { get; }

        DateTime SubscriptionEndDateTime { get; }

        void Refresh();

        void StoreInf();

        bool IsTrialOnly();

        bool IsLocked();

        bool IsUnLocked();

        bool HasTrialPeriod();

        bool IsTrialVersion();

        bool IsSubscriptionState();

        string GetSerialKey();

        bool SetSerialKey(string serialKey);

        int TrialDaysCount();

        int UsingDaysCount();
    }
}
