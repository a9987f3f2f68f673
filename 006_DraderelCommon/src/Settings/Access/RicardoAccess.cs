/*
 * Stores a login, a session and a token with their expiry dates as MarketAccess settings. TokenKey
 * only accepts a new value once TokenExpirationDate has passed, while TokenKeyForce skips that
 * check. Username and Password ignore empty input, so their setters cannot clear them.
 */
using System;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Settings.Access
{
    public class RicardoAccess : MarketAccess
    {
        public Guid TokenKey
        {
            get
            {
                // A missing token reads as Guid.Empty. Text that is not a GUID is logged as a
                // warning and also reads as Guid.Empty.
                try
                {
                    String token = GetSetting("TokenKey", true);
                    return token.HasContent() ? new Guid(token) : Guid.Empty;
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                    return Guid.Empty;
                }
            }
            set
            {
                // Guid.Empty is never stored, and while the current token's expiry lies in the
                // future the assignment is silently dropped.
                if (TextUtils.HasContent(value) && value != Guid.Empty && TokenExpirationDate <= DateTime.Now)
                {
                    SetSetting("TokenKey", value, true);
                }
            }
        }

        /// <summary>
        /// Set the TokenKey regardless of the expiration date.
        /// </summary>
        /// <remarks>
        /// Normally setting the TokenKey will only change the key according to
        /// the expiration date of the old key.
        /// </remarks>
        public Guid TokenKeyForce
        {
            get { return TokenKey; }
            set
            {
                if (TextUtils.HasContent(value) && value != Guid.Empty)
                {
                    SetSetting("TokenKey", value, true);
                }
            }
        }

        public String Username
        {
            get
            {
                return GetSetting("Username", true);
            }
            set
            {
                if (TextUtils.HasContent(value))
                {
                    SetSetting("Username", value, true);
                }
            }
        }
        public String Password
        {
            get { return GetSetting("Password", true); }
            set
            {
                if (TextUtils.HasContent(value))
                {
                    SetSetting("Password", value, true);
                }
            }
        }

        public DateTime? sessionExpirationDate = null;
        public DateTime SessionExpirationDate
        {
            get
            {
                if (sessionExpirationDate == null)
                {
                    // An unset stored value falls back to one month ago, so a fresh access reads
                    // as already expired.
                    sessionExpirationDate = GetDateTimeSettings("SessionExpirationDate", DateTime.Now.AddMonths(-1));
                }
                return sessionExpirationDate ?? DateTime.Now;
            }
            set
            {
                sessionExpirationDate = value;
                SetSetting("SessionExpirationDate", value);
            }
        }
        public DateTime? tokenExpirationDate = null;
        public DateTime TokenExpirationDate
        {
            get
            {
                // A value set on this instance wins over storage, and it is the unadjusted value,
                // not the one the setter stored.
                if (tokenExpirationDate != null)
                    return tokenExpirationDate ?? DateTime.Now;

                DateTime expire;
                String settingsStr = GetSetting("TokenExpirationDate");

                // Stored text is tried first as a whole number through TimeUtils.UnixToDateTime
                // and then as date text. Empty or unparseable text reads as now, which lets
                // TokenKey's setter accept a new key.
                if (!TextUtils.HasContent(settingsStr))
                {
                    expire = DateTime.Now;
                }
                else try
                {
                   expire = TimeUtils.UnixToDateTime(Convert.ToInt32(settingsStr));
                }
                catch
                {
                    expire = TextUtils.CatchParseErrors(settingsStr, DateTime.Parse, DateTime.Now);
                }
                return expire;
            }
            set
            {
                tokenExpirationDate = value;
                DateTime newDate = value;
                while (newDate < DateTime.Now) newDate = newDate.AddHours(1.0);
                try {
                    SetSetting("TokenExpirationDate", TimeUtils.DateTimeToUnix(newDate));
                }
                catch (Exception e)
                {
                    // If the number conversion throws, the warning is logged and the date is
                    // stored as a DateTime instead.
                    Log.Warning(e);
                    SetSetting("TokenExpirationDate", newDate);
                }
            }
        }

        public long SessionDuration
        {
            // Falls back to 30 when unset.
            get { return GetIntSetting("SessionDuration", 30); }
            set { SetSetting("SessionDuration", value); }
        }
    }
}
