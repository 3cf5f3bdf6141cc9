/*
 * Base for utility classes that carry an optional Logger, assignable only by derived classes.
 */
#region Using Directives


#endregion

namespace TorvaTra.RALTALIX.Util
{
    public abstract class UtilBase
    {
        public Logger Logger { get; protected set; }

        protected UtilBase()
        {
        }

        protected UtilBase(Logger logger)
        {
            Logger = logger;
        }
    }
}
