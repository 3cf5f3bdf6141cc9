using TorvaTra.RALTALIX.Config;
using System;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// The object factory.
    /// </summary>
    static class Factory
    {
        /// <summary>
        /// Generate the instance of <see cref="ConfigBase"/> from the specified fullname of the child class of <see cref="ConfigBase"/>.
        /// </summary>
        /// <param name="fullClassName">the fullname of the child class of <see cref="ConfigBase"/></param>
        /// <param name="args">arguments assigned to contructor</param>
        /// <returns>the instance of <see cref="ConfigBase"/></returns>
        internal static ConfigBase CreateConfigBase(string fullClassName, params object[] args)
        {
            var errMessage = string.Format(Properties.Resources.Msg_Err_GenerateClass, fullClassName);
            try
            {
                // Type.GetType resolves a name without an assembly only from the calling assembly
                // and mscorlib. Types elsewhere need an assembly-qualified name.
                var type = Type.GetType(fullClassName);
                if (type == null)
                {
                    throw new GenerateClassException(errMessage);
                }

                var instance = Activator.CreateInstance(type, args);
                // A type that is not a ConfigBase yields null rather than an exception.
                return instance as ConfigBase;
            }
            catch (GenerateClassException)
            {
                // The exception thrown above is rethrown as-is, so it is not wrapped a second time
                // by the general handler.
                throw;
            }
            catch (Exception ex)
            {
                // Constructor failures, missing constructors matching args, and load errors are
                // wrapped with the class-name message, keeping the cause as the inner exception.
                throw new GenerateClassException(errMessage, ex);
            }
        }
    }
}
