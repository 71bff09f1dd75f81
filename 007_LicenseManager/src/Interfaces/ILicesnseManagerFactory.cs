/*
 * Builds a license manager from an application name, internal and external key pairs, a registry
 * subkey path and a trial length in days.
 */
using System;

namespace LicenseManager.Interfaces
{
    public interface ILicesnseManagerFactory
    {
        ILicenseManager CreateLicenseManager(String applicationName, KeyInfo internalKeyInfo, KeyInfo externalKeyInfo, String registryDestKey, int trailDayCount);
    }
}
