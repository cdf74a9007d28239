using System;

namespace Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes
{
    /// <summary>
    /// The request breaks a business rule; the caller may not go on with it.
    /// </summary>
    [Serializable]
    public class MethodNotAllowedException : Exception
    {
        public MethodNotAllowedException(string message) : base(message) { }
        public MethodNotAllowedException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A record the request names does not exist.
    /// </summary>
    [Serializable]
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message) { }
        public NotFoundException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A record the request would create already exists.
    /// </summary>
    [Serializable]
    public class FoundException : Exception
    {
        public FoundException(string message) : base(message) { }
        public FoundException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The data sent fails validation.
    /// </summary>
    [Serializable]
    public class ValidationFaliedException : Exception
    {
        public ValidationFaliedException(string message) : base(message) { }
        public ValidationFaliedException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The data sent can't be accepted in the state the records are in.
    /// </summary>
    [Serializable]
    public class NotAcceptableException : Exception
    {
        public NotAcceptableException(string message) : base(message) { }
        public NotAcceptableException(string message, Exception innerException) : base(message, innerException) { }
    }
}
