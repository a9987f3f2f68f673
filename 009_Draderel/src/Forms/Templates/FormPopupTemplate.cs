/*
 * Base for popups that centres them on their owner; its typed ShowDialog waits, then casts
 * whatever a subclass stored in returnValue.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Draderel.Forms.Templates
{
	public class FormPopupTemplate : XtraForm
	{
		protected object returnValue;

		public FormPopupTemplate()
		{
			StartPosition = FormStartPosition.CenterParent;
		}

		public T ShowDialog<T>()
		{
			ShowDialog();
			return (T)returnValue;
		}
	}
}
