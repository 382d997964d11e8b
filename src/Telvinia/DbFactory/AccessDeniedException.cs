/*
 * Exception with the fixed message "Access denied" that carries the underlying failure as its
 * inner exception.
 */
using System;

namespace Telvinia.DbFactory
{
    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(Exception inner) : base("Access denied", inner)
        {
        }
    }
}
