namespace EnvironmentConfig
{
    /// <summary>
    /// Names of the values that a product's registry key holds.
    /// </summary>
    public class ProductRegistryInfoFactory
    {
        /// <summary>
        /// The value with the path of the product's program.
        /// </summary>
        public static readonly string ApplicationPathValueKey = "AppPath";
    }
}
