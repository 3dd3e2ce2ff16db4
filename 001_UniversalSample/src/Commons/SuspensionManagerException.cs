/*
 * Exception type for suspension manager failures; the one-argument constructor wraps the causing
 * exception under a fixed message.
 */
using System;

namespace UniversalSample.Commons
{
    public class SuspensionManagerException : Exception
    {
        public SuspensionManagerException()
        {
        }

        public SuspensionManagerException(Exception e) : base("SuspensionManager failed", e)
        {
        }
    }
}
