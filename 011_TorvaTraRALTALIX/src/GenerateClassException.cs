using System;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Thrown when the config class named in a definition cannot be created.
    /// </summary>
    [Serializable]
    public class GenerateClassException : Exception
    {
        public GenerateClassException(string message) : base(message)
        {
        }

        public GenerateClassException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
