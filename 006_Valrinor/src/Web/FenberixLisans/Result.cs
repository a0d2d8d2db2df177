namespace Valrinor.Web.FenberixLisans
{
    /// <summary>
    /// Answer of the licence service's LicenseControl calls; no caller reads it yet.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public partial class Result
    {
    }

    /// <summary>
    /// Answer of the licence service's VersionControl call; no caller reads it yet.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public partial class VersionResult
    {
    }
}
