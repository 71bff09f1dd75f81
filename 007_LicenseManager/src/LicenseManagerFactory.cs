/*
 * Defines the key-and-IV pair and a factory that builds LicenseManager instances behind
 * ILicenseManager. The overload without a trial length passes -1. HasTrialPeriod is then false and
 * TrialDaysCount starts below zero, so IsTrialVersion is false until a serial is verified.
 */
using System;
using LicenseManager.Interfaces;

namespace LicenseManager
{
    /// <summary>
    /// FirstPart is used as the TripleDES key and SecondPart as its IV, so both lengths must suit
    /// TripleDES.
    /// </summary>
    public class KeyInfo
    {
        public byte[] FirstPart;
        public byte[] SecondPart;
    }
    public class LicenseManagerFactory : ILicesnseManagerFactory
    {
        /// <summary>
        /// Создает контроллер лицензии
        /// </summary>
        /// <param name="applicationName">CEUX, PreAlarm ...</param>
        /// <param name="internalKeyInfo">ключи для кодирования на устройстве</param>
        /// <param name="externalKeyInfo">ключи для декодирования лицензионного ключа</param>
        /// <param name="registryDestKey">где будут хранится инфо о лицензиении cab:Software\Microsoft\tpckl\b x64:Software\Microsoft\tpckl\b</param>
        /// <param name="trailDayCount">-1== для приложений не требующих триального периода, 0== для тех кто должен знать что бываетпробный период, >0 для нормального пробного периода</param>
        /// <returns>созданный контроллер лицензии</returns>
        public ILicenseManager CreateLicenseManager(String applicationName, KeyInfo internalKeyInfo, KeyInfo externalKeyInfo, String registryDestKey, int trailDayCount)
        {
            ILicenseManager res = new LicenseManager(applicationName, internalKeyInfo, externalKeyInfo, registryDestKey, trailDayCount);

            return res;
        }

        public ILicenseManager CreateLicenseManager(String applicationName, KeyInfo internalKeyInfo, KeyInfo externalKeyInfo, String registryDestKey)
        {
            ILicenseManager res = new LicenseManager(applicationName, internalKeyInfo, externalKeyInfo, registryDestKey, -1);

            return res;
        }
    }
}
