using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Feedback texts a shop sends; each text is a key of the group.
    /// </summary>
    [Serializable]
    public class FeedbackSettings : SettingsBase
    {
        public List<string> Keys => GetSettings().Keys.ToList();

        public void Add(string feedback)
        {
            SetSetting(feedback, DateTime.Now);
        }

        public void Remove(string feedback)
        {
            RemoveSetting(feedback);
        }
    }
}
