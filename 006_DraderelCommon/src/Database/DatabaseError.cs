/*
 * Defines the database exception types, all of which derive from DatabaseException and have only
 * internal constructors, so code outside this assembly can catch them but not create them. Each
 * type sets a fixed message prefix and keeps the causing exception as InnerException.
 */
using System;

namespace Draderel.Common.Database
{
    [Serializable]
    public class DatabaseException : Exception
    {
        internal DatabaseException(string message) : base(message)
        {
        }

        internal DatabaseException(string message, Exception exception) : base(message, exception)
        {
        }
    }

    [Serializable]
    public class ConnectException : DatabaseException
    {
        /// <summary>
        /// The first argument goes into the message unchanged; callers in this code pass validation
        /// text or a connection string with the password masked.
        /// </summary>
        internal ConnectException(string connectString, Exception exception) : base("Could not connect to database with: " + connectString, exception)
        {
        }
    }

    [Serializable]
    public class AlreadyConnectedException : DatabaseException
    {
        internal AlreadyConnectedException() : base("DatabaseConnector is already connected to database")
        {
        }
    }

    [Serializable]
    public class IsNotConnectedException : DatabaseException
    {
        internal IsNotConnectedException() : base("DatabaseConnector is not connected to database")
        {
        }
    }

    [Serializable]
    public class ReadException : DatabaseException
    {
        /// <summary>
        /// The message includes the full command text, so the command must not be null.
        /// </summary>
        internal ReadException(Exception exception, System.Data.SqlClient.SqlCommand command) : base("Could not read from database (" + command.CommandText + ")", exception)
        {
        }
    }

    [Serializable]
    public class WriteException : DatabaseException
    {
        internal WriteException(Exception exception, System.Data.SqlClient.SqlCommand command) : base("Could not write to database (" + command.CommandText + ")", exception)
        {
        }
    }

    [Serializable]
    public class TransactionException : DatabaseException
    {
        internal TransactionException(Exception exception) : base("Could not execute Transaction", exception)
        {
        }
    }
}
