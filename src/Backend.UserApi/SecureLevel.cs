namespace Backend.UserApi
{
    /// <summary>
    /// Members are ordered by masking strength, from None (shown as is) up to Absolute.
    /// </summary>
    public enum SecureLevel
    {
        None,
        Weak,
        Medium,
        Strong,
        Absolute
    }
}
