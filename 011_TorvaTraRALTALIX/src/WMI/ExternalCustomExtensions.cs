namespace TorvaTra.RALTALIX.ExternalCustomExtensions
{
    // Named by using directives of the WMI classes; it holds no types.
}
