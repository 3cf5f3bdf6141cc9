namespace TorvaTra.RALTALIX.Interfaces
{
    // Named by using directives of the date and time classes; it holds no types.
}
