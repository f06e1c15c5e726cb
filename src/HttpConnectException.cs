/*
 * Exception carrying an integer error code beside the message and optional inner exception; the
 * constants give codes for an inner failure and a timeout, read back through getErrorCode.
 */
using System;



public class HttpConnectException : Exception
{
    public const int INNER_EXCEPTION = 1;

    public const int TIME_OUT = 2;

    private int errorCode;

    public HttpConnectException(string message, int errorCode, Exception innerException)
        : base(message, innerException)
    {
        this.errorCode = errorCode;
    }

    public HttpConnectException(string message, int errorCode)
        : this(message, errorCode, null)
    {
    }

    private HttpConnectException()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

}
