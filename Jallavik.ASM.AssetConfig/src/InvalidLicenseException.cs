/*
 * Exception that carries a message and an extra object; ToString prints the extra object's text,
 * then the message, then the stack trace.
 */
using System;

public class InvalidLicenseException : ApplicationException
{
    private Object extraInfo;
    public InvalidLicenseException(string message, Object extra)
        : base(message)
    {
        extraInfo = extra;
    }  
    public override string ToString()
    {
        return "InvalidLicenseException: " + extraInfo.ToString() + "\n" + base.Message + "\n" + base.StackTrace;
    }

}
