/*
 * Drives the license manager through the per-user registry. A first load writes trial state, and a
 * second manager built with the same storage key reads it back. Made-up serials are refused and
 * leave the trial in place. Each test clears its own key first.
 */
using System.Security.Cryptography;
using LicenseManager;
using LicenseManager.Interfaces;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class LicenseManagerTests
    {
        private const string StateKey = @"Software\Tests\LicenseManager";

        /// <summary>
        /// TripleDES.Create makes a fresh random key and IV, so two managers in one test must share
        /// the same KeyInfo for one to read what the other stored.
        /// </summary>
        private static KeyInfo StorageKey()
        {
            TripleDES des = TripleDES.Create();
            return new KeyInfo { FirstPart = des.Key, SecondPart = des.IV };
        }

        [Fact]
        public void FirstLoadStoresTrialStateThatANewManagerReadsBack()
        {
            Registry.CurrentUser.DeleteSubKeyTree(StateKey, false);
            KeyInfo storage = StorageKey();
            // The last argument, 15, is what TrialDaysCount reports back below.
            ILicenseManager first = new LicenseManagerFactory().CreateLicenseManager("MivaTro", storage, new KeyInfo(), StateKey, 15);
            first.LoadState();
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(StateKey).GetValue("serial"));

            ILicenseManager second = new LicenseManagerFactory().CreateLicenseManager("MivaTro", storage, new KeyInfo(), StateKey, 15);
            second.LoadState();
            Assert.Equal(15, second.TrialDaysCount());
            Assert.Equal(0, second.UsingDaysCount());
            Assert.True(second.IsTrialVersion());
            Assert.Equal(first.ActivationKey, second.ActivationKey);
        }

        [Fact]
        public void MadeUpSerialIsRefusedAndTheStateStaysTrial()
        {
            Registry.CurrentUser.DeleteSubKeyTree(StateKey + "2", false);
            ILicenseManager manager = new LicenseManagerFactory().CreateLicenseManager("MivaTro", StorageKey(), new KeyInfo(), StateKey + "2", 15);
            manager.LoadState();

            Assert.False(manager.SetSerialKey("0123-4567-89AB-CDEF"));
            // A well-formed made-up key and a short one are both refused.
            Assert.False(manager.SetSerialKey("123456"));
            Assert.True(manager.IsTrialVersion());
            Assert.False(manager.IsSubscriptionState());
            Assert.NotEqual("0123-4567-89AB-CDEF", manager.GetSerialKey());
        }
    }
}
