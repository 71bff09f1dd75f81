/*
 * Holds the suite's single licence state by wrapping one licence manager and passing every query
 * and command straight through to it. The object is built on the first read of Instance. The
 * constructor builds the manager with the application name, the internal key, a second, unfilled
 * KeyInfo, the registry location of the stored state and the trial length. It then funnels both of
 * the manager's change events into one ChangedRegisterInfo event and loads the stored state, so
 * every later query sees it. Refresh rereads that state and StoreInf writes it back.
 */
using System;
using LicenseManager;
using LicenseManager.Interfaces;

namespace EnvironmentConfig.License
{
    /// <summary>
    /// The suite's one licence state: a wrapper over the licence manager that passes its answers on
    /// unchanged. The stored trial state is encrypted with a fixed key of the suite; the vendor's
    /// key that validates serials is not part of this source, so an empty one is handed in and no
    /// serial validates.
    /// </summary>
    public class Locker : ILocker
    {
        private static readonly string ApplicationName = "MivaTro";
        private static readonly string StateRegistryKey = @"Software\Microsoft\tpckl\b";
        /// <summary>
        /// Trial length in days, handed to the factory as its last argument.
        /// </summary>
        private static readonly int TrialDays = 15;

        private static Locker instance;

        private readonly ILicenseManager licenseManager;

        public event ChangedRegisterInfoHandler ChangedRegisterInfo;

        public static Locker Instance
        {
            get
            {
                // The first read runs the private constructor, which also loads the stored state;
                // every later read returns that same object.
                if (instance == null)
                {
                    instance = new Locker();
                }
                return instance;
            }
        }

        private Locker()
        {
            KeyInfo internalKey = new KeyInfo();
            internalKey.FirstPart = new byte[] { 0x3A, 0x91, 0x5C, 0x07, 0xE4, 0x28, 0xB6, 0x4F, 0x72, 0x1D, 0xC8, 0x65, 0x0B, 0xF3, 0x96, 0x2E, 0x58, 0xA7, 0x14, 0xD9, 0x6C, 0x83, 0x3F, 0xE1 };
            internalKey.SecondPart = new byte[] { 0x47, 0x0E, 0xB2, 0x69, 0xD5, 0x1C, 0x8A, 0x33 };

            licenseManager = new LicenseManagerFactory().CreateLicenseManager(ApplicationName, internalKey, new KeyInfo(), StateRegistryKey, TrialDays);
            // Registration-info and activation-key changes both end in the one parameterless
            // ChangedRegisterInfo, so listeners need a single handler; the new activation key
            // itself is dropped.
            licenseManager.ChangedRegistrationInf += delegate(object sender, EventArgs e) { OnChangedRegisterInfo(); };
            licenseManager.ChangedAcrivationKey += delegate(string activationKey) { OnChangedRegisterInfo(); };
            // Loading comes last, after the handlers are attached, so the manager holds the stored
            // state before Instance returns.
            licenseManager.LoadState();
        }

        private void OnChangedRegisterInfo()
        {
            // Checked for null because no listener may be attached; the sender passed on is always
            // this Locker, not the manager.
            if (ChangedRegisterInfo != null)
            {
                ChangedRegisterInfo(this, EventArgs.Empty);
            }
        }

        public string ActivationKey
        {
            // Gives the manager's FrendlyActivationKey, which SerialKeyForm shows read-only as the
            // activation code.
            get { return licenseManager.FrendlyActivationKey; }
        }

        public DateTime SubscriptionEndDateTime
        {
            get { return licenseManager.SubscriptionEndDateTime; }
        }

        /// <summary>
        /// Rereads the stored state into the manager; StoreInf is the counterpart that writes the
        /// current state back.
        /// </summary>
        public void Refresh()
        {
            licenseManager.LoadState();
        }

        public void StoreInf()
        {
            licenseManager.StoreState();
        }

        public bool IsTrialOnly()
        {
            return licenseManager.IsTrialOnly();
        }

        public bool IsLocked()
        {
            return licenseManager.IsLocked();
        }

        public bool IsUnLocked()
        {
            return licenseManager.IsUnLocket();
        }

        public bool HasTrialPeriod()
        {
            return licenseManager.HasTrialPeriod();
        }

        public bool IsTrialVersion()
        {
            return licenseManager.IsTrialVersion();
        }

        public bool IsSubscriptionState()
        {
            return licenseManager.IsSubscriptionState();
        }

        public string GetSerialKey()
        {
            return licenseManager.GetSerialKey();
        }

        public bool SetSerialKey(string serialKey)
        {
            // The manager's verdict is returned unchanged; SerialKeyForm uses it to choose between
            // its success and failure messages.
            return licenseManager.SetSerialKey(serialKey);
        }

        public int TrialDaysCount()
        {
            return licenseManager.TrialDaysCount();
        }

        public int UsingDaysCount()
        {
            return licenseManager.UsingDaysCount();
        }
    }
}
