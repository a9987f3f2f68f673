/*
 * Shows a description and a value in a Windows Forms label as "description : value", with each
 * part set through its own property.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Draderel.Controls
{
    public class ValueLabel : Label
    {
        [Description ( "The value separated with a colon" ) , Category ( "Appearance" ) , DefaultValue ( "" ) , Browsable ( true )]
        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                // The base text is rewritten only when both parts are non-empty, so clearing
                // either leaves the last combined text shown; Description "Sum" with Value "5"
                // shows "Sum : 5".
                if ( _description != string.Empty && _value != string.Empty )
                {
                    base.Text = _description + " : " + _value;
                }
            }
        }

        [Description ( "The value separated with a colon" ) , Category ( "Appearance" ) , DefaultValue ( "" ) , Browsable ( true )]
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                if ( _description != string.Empty && _value != string.Empty )
                {
                    base.Text = _description + " : " + _value;
                }
            }
        }

        /// <summary>
        /// Reads and writes Value, not the displayed text; with Description "Sum", assigning "7"
        /// here shows "Sum : 7".
        /// </summary>
        public string Text
        {
            get => Value;
            set => Value = value;
        }

        private string _value = string.Empty;
        private string _description = string.Empty;
    }
}
