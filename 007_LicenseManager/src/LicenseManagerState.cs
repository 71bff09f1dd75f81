/*
 * The three modes a LicenseManager can be in: Purchased follows a verified serial, Subscription
 * follows a verified subscription code, and Trial covers everything else.
 */
namespace LicenseManager
{
    public enum LicenseManagerState
    {
        /// <summary>
        /// запущена пробный период
        /// </summary>
        Trial,
        /// <summary>
        /// купленный полнофункциональный продукт
        /// </summary>
        Purchased,
        /// <summary>
        /// подписка
        /// </summary>
        Subscription
    }
}
