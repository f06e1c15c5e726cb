using System;

/// <summary>
/// The failure of a data access: the chat server's error text, or no link to the server.
/// </summary>
public class DataAccessException : Exception
{
    public DataAccessException(string message)
        : base(message)
    {
    }

    public string toString()
    {
        return "DataAccessException: " + this.Message;
    }
}
