using System;

namespace TorvaTra.RALTALIX.FRDesignCore.Exceptions
{
    /// <summary>
    /// The report could not be created or exported.
    /// </summary>
    [Serializable]
    public class CreateReportException : Exception
    {
        public CreateReportException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A data or configuration file could not be read.
    /// </summary>
    [Serializable]
    public class DataAccessException : Exception
    {
        public DataAccessException(string message) : base(message)
        {
        }

        public DataAccessException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The design (.frx) could not be found or loaded.
    /// </summary>
    [Serializable]
    public class LoadDesignException : Exception
    {
        public LoadDesignException(string message) : base(message)
        {
        }

        public LoadDesignException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
