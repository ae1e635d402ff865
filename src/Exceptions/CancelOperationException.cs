/*
 * Thrown by ViewService when the position dialog ends without Add.
 */
using System;

namespace Plugin.App.Exceptions
{
    public class CancelOperationException : Exception
    {
    }
}
