/*
 * Base for data models that run work against a database reached through the login a subclass
 * supplies. Each connector overload creates a fresh DatabaseConnector, hands it to the delegate,
 * and disposes it when the delegate returns or throws. BeginExecute does the same on a thread-pool
 * task.
 */
using System;
using System.Threading.Tasks;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Data
{
    public abstract class Model
    {
        private readonly ILogin _login;

        protected Model(ILogin login)
        {
            if (login == null)
                throw new ArgumentNullException(nameof(login));

            _login = login;
        }

        protected void Execute(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            action();
        }

        protected void Execute(Action<DatabaseConnector> action)
        {
            using (var database = new DatabaseConnector(_login))
            {
                action(database);
            }
        }

        protected T Execute<T>(Func<DatabaseConnector, T> function)
        {
            using (var database = new DatabaseConnector(_login))
            {
                // The connector is disposed right after the function returns, so the result must
                // not depend on it staying open.
                return function(database);
            }
        }

        protected void BeginExecute(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // The task is not returned, so callers cannot await it or observe its exceptions.
            Task.Run(action);
        }

        protected void BeginExecute(Action<DatabaseConnector> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            Task.Run(() =>
            {
                using (var database = new DatabaseConnector(_login))
                {
                    action(database);
                }
            });
        }
    }
}
