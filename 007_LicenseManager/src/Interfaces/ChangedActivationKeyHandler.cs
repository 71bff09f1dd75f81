/*
 * Callback taking one string; LicenseManager invokes it with the new owner name.
 */
using System;

namespace LicenseManager.Interfaces
{
    public delegate void ChangedActivationKeyHandler(String activationKey);
}
