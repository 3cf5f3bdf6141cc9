using System;

namespace TorvaTra.RALTALIX.Generator.Core.Exceptions
{
    /// <summary>
    /// The licence key file could not be read, has expired or could not be installed.
    /// </summary>
    public class GeneratorAuthenticateException : Exception
    {
        public GeneratorAuthenticateException(string message) : base(message)
        {
        }

        public GeneratorAuthenticateException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// An unexpected failure, such as a missing decryption key or temp folder.
    /// </summary>
    public class GeneratorUnexpectedException : Exception
    {
        public GeneratorUnexpectedException(string message) : base(message)
        {
        }

        public GeneratorUnexpectedException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// An archive entry could not be decrypted.
    /// </summary>
    public class GeneratorDecryptException : Exception
    {
        public GeneratorDecryptException(string message) : base(message)
        {
        }

        public GeneratorDecryptException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// An archive could not be unpacked.
    /// </summary>
    public class GeneratorDecompressException : Exception
    {
        public GeneratorDecompressException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// GeneratorConfig.json could not be read.
    /// </summary>
    public class GeneratorConfigException : Exception
    {
        public GeneratorConfigException(string message) : base(message)
        {
        }

        public GeneratorConfigException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// One or more generation parameters are invalid.
    /// </summary>
    public class GeneratorParameterException : Exception
    {
        public GeneratorParameterException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The report could not be printed, or the archive does not suit the design.
    /// </summary>
    public class GeneratorReportException : Exception
    {
        public GeneratorReportException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The base and current data could not be compared.
    /// </summary>
    public class CompareException : Exception
    {
        public CompareException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A before/after command or external program failed.
    /// </summary>
    public class ExternalProgramException : Exception
    {
        public ExternalProgramException(string message) : base(message)
        {
        }

        public ExternalProgramException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The option workbook could not be read or holds an invalid value.
    /// </summary>
    public class OfficeOptionException : Exception
    {
        public OfficeOptionException(string message) : base(message)
        {
        }

        public OfficeOptionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The report designer failed.
    /// </summary>
    public class GeneratorDesignerException : Exception
    {
    }

    /// <summary>
    /// Generation took longer than the configured timeout.
    /// </summary>
    public class GeneratorTimeoutException : Exception
    {
    }
}
