namespace Backend.UserApi.Model.Network
{
    /// <summary>
    /// The kind of network a rule applies to; All covers every kind.
    /// </summary>
    public enum NetworkType
    {
        All,
        Lan,
        WWan,
        Wifi
    }
}
