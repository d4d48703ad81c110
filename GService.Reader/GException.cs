/*
 * Exception type that carries only a message, passed unchanged to the base Exception.
 */
using System;

namespace GService
{
    public class GException : Exception
    {
        public GException(string message)
            : base(message)
        {
        }
    }
}
