/*
 * Joins the messages of an exception and all its inner exceptions, outermost first, each followed
 * by a newline; null input yields an empty string.
 */
using System;
using System.Text;

namespace System
{
    public static class ExceptionExtensions
    {
        public static string FullMessage(this Exception ex)
        {
            var stringBuilder = new StringBuilder();
            while(ex != null)
            {
                stringBuilder.AppendFormat("{0}{1}", ex.Message, Environment.NewLine);
                ex = ex.InnerException;
            }
            return stringBuilder.ToString();
        }
    }
}
