namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// A settings object of a design config whose set values can overwrite another one's.
    /// </summary>
    public interface IFRConfig
    {
    }
}
