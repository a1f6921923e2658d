/*
 * Declares an assembly-internal SystemException subtype, constructible with or without a message.
 */
using System;

internal class InternalException : SystemException {
    public InternalException() {
    }
    public InternalException(string message) : base(message) {
    }
}
