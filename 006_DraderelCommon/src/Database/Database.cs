/*
 * Describes a new database's data and log files and turns them into one SQL Server CREATE DATABASE
 * statement.
 */
namespace Draderel.Common.Database
{
    public class Database
    {
        public string DatabaseName;
        public string DataFileName;
        public string DataPathName;
        public string DataFileSize;
        public string DataFileGrowth;
        public string LogFileName;
        public string LogPathName;
        public string LogFileSize;
        public string LogFileGrowth;

        /// <summary>
        /// Field values are inserted as they are: names, sizes and growth go in unquoted and paths
        /// go inside single quotes, so sizes must carry their own units, for example 10MB.
        /// </summary>
        public override string ToString()
        {
            return " CREATE DATABASE " + DatabaseName +
                   " ON PRIMARY  (NAME = " + DataFileName +
                   ",  FILENAME = '" + DataPathName +
                   "',  SIZE =" + DataFileSize +
                   ", MAXSIZE = UNLIMITED, FILEGROWTH =" + DataFileGrowth +
                   ")  LOG ON (NAME =" + LogFileName +
                   ",  FILENAME = '" + LogPathName +
                   "',  SIZE =" + LogFileSize +
                   ",  MAXSIZE = UNLIMITED, FILEGROWTH =" + LogFileGrowth + ") ";
        }
    }
}
