/*
 * Gender values in the ads API, with Unknown as the zero default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
