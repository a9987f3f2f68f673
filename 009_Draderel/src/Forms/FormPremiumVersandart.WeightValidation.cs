/*
 * Keeps the weight limits in four groups of editors (De, Au, Ch, Eu) in strictly ascending order
 * as the user leaves a field. Each Validating handler acts only on an edited field. It turns '.'
 * into ',' and compares the parsed value with the neighbouring tiers of the same group. A value
 * not above the previous tier is raised to that tier plus 0.001, and a value not below a positive
 * next tier is lowered to that tier minus 0.001, each time after a localized message. Each handler
 * writes only its own editor, so raising a lower tier never pushes the higher tiers along.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms {
	public partial class FormPremiumVersandart : FormPopupTemplate {
		#region Event-Handler

		/// <summary>
		/// Tier 2 of the De group, with tier 1 as its floor and tier 3 as its cap. e.Cancel is
		/// never set, so focus always moves on, and an out-of-order value is replaced rather than
		/// rejected.
		/// </summary>
		private void txeDeGewicht2_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			// An untouched field is not checked at all, so limits that are already out of order
			// stay as they are until this field itself is edited.
			if (tbxSender.IsModified == false) return;
			txeDeGewicht2.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			// Clearing a field is allowed and skips both bound checks. An empty neighbour likewise
			// imposes no bound, because each check starts with HasContent on that neighbour.
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			// The floor is inclusive, so a value equal to tier 1 is rejected too and tiers stay
			// strictly increasing. Example: tier 1 = 2 and input 2 gives 2 <= 2, so the field is
			// set to 2.001.
			if (TextUtils.HasContent(txeDeGewicht1.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeDeGewicht1.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeDeGewicht1.Text);
				txeDeGewicht2.Text = (Convert.ToDouble(txeDeGewicht1.Text) + 0.001).ToString();
			}
			// The cap check reads tbxSender again, so when the sender is this same editor it tests
			// the value the floor check may just have written. A next tier of 0 or less sets no
			// cap.
			if (TextUtils.HasContent(txeDeGewicht3.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeDeGewicht3.Text) && Convert.ToDouble(txeDeGewicht3.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeDeGewicht3.Text);
				// Example: tier 3 = 5 and input 6 gives 6 >= 5 and 5 > 0, so the field becomes
				// 4.999, written in the current culture's number format.
				txeDeGewicht2.Text = (Convert.ToDouble(txeDeGewicht3.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Same steps one tier up: tier 2 of De is the floor and tier 4 the cap.
		/// </summary>
		private void txeDeGewicht3_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeDeGewicht3.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeDeGewicht2.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeDeGewicht2.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeDeGewicht2.Text);
				txeDeGewicht3.Text = (Convert.ToDouble(txeDeGewicht2.Text) + 0.001).ToString();
			}
			// Example: tier 2 = 1, tier 4 = 2 and input 2,5 leave the floor check silent, then 2.5
			// >= 2 lowers the field to 1.999.
			if (TextUtils.HasContent(txeDeGewicht4.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeDeGewicht4.Text) && Convert.ToDouble(txeDeGewicht4.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeDeGewicht4.Text);
				txeDeGewicht3.Text = (Convert.ToDouble(txeDeGewicht4.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Tier 4 of De, bounded by tier 3 below and by a positive tier 5 above.
		/// </summary>
		private void txeDeGewicht4_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeDeGewicht4.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeDeGewicht3.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeDeGewicht3.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeDeGewicht3.Text);
				txeDeGewicht4.Text = (Convert.ToDouble(txeDeGewicht3.Text) + 0.001).ToString();
			}
			// Tier 5 caps this field only when it holds a value above zero.
			if (TextUtils.HasContent(txeDeGewicht5.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeDeGewicht5.Text) && Convert.ToDouble(txeDeGewicht5.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeDeGewicht5.Text);
				txeDeGewicht4.Text = (Convert.ToDouble(txeDeGewicht5.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// The last De tier has no upper neighbour, so only the floor from tier 4 applies and any
		/// larger value is kept.
		/// </summary>
		private void txeDeGewicht5_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeDeGewicht5.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			// Example: tier 4 = 10 and input 10 fail the inclusive floor, so the field becomes
			// 10.001.
			if (TextUtils.HasContent(txeDeGewicht4.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeDeGewicht4.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeDeGewicht4.Text);
				txeDeGewicht5.Text = (Convert.ToDouble(txeDeGewicht4.Text) + 0.001).ToString();
			}
		}

		/// <summary>
		/// The first Au tier has no lower neighbour, so instead it must be strictly positive. This
		/// handler does not check tier 2 as a cap.
		/// </summary>
		private void txeAuGewicht1_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeAuGewicht1.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			// Example: an input of 0 or -3 fails, and the field is set to 0.001, the smallest
			// value the handlers ever write.
			if (Convert.ToDouble(tbxSender.Text) <= 0d) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher0"));
				txeAuGewicht1.Text = (0.001).ToString();
			}
		}

		/// <summary>
		/// Tier 2 of the Au group, which repeats the De chain; each handler reads only the editors
		/// of its own group.
		/// </summary>
		private void txeAuGewicht2_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeAuGewicht2.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeAuGewicht1.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeAuGewicht1.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeAuGewicht1.Text);
				txeAuGewicht2.Text = (Convert.ToDouble(txeAuGewicht1.Text) + 0.001).ToString();
			}
			// The cap from Au tier 3 applies only when that tier has content and is above zero.
			if (TextUtils.HasContent(txeAuGewicht3.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeAuGewicht3.Text) && Convert.ToDouble(txeAuGewicht3.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeAuGewicht3.Text);
				txeAuGewicht2.Text = (Convert.ToDouble(txeAuGewicht3.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Au tier 3, with tier 2 as its floor and tier 4 as its cap.
		/// </summary>
		private void txeAuGewicht3_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeAuGewicht3.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeAuGewicht2.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeAuGewicht2.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeAuGewicht2.Text);
				txeAuGewicht3.Text = (Convert.ToDouble(txeAuGewicht2.Text) + 0.001).ToString();
			}
			if (TextUtils.HasContent(txeAuGewicht4.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeAuGewicht4.Text) && Convert.ToDouble(txeAuGewicht4.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeAuGewicht4.Text);
				txeAuGewicht3.Text = (Convert.ToDouble(txeAuGewicht4.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Au tier 4, with tier 3 as its floor and a positive tier 5 as its cap.
		/// </summary>
		private void txeAuGewicht4_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeAuGewicht4.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeAuGewicht3.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeAuGewicht3.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeAuGewicht3.Text);
				txeAuGewicht4.Text = (Convert.ToDouble(txeAuGewicht3.Text) + 0.001).ToString();
			}
			if (TextUtils.HasContent(txeAuGewicht5.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeAuGewicht5.Text) && Convert.ToDouble(txeAuGewicht5.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeAuGewicht5.Text);
				txeAuGewicht4.Text = (Convert.ToDouble(txeAuGewicht5.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// The last Au tier is bounded only from below, by tier 4.
		/// </summary>
		private void txeAuGewicht5_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeAuGewicht5.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeAuGewicht4.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeAuGewicht4.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeAuGewicht4.Text);
				txeAuGewicht5.Text = (Convert.ToDouble(txeAuGewicht4.Text) + 0.001).ToString();
			}
		}

		/// <summary>
		/// The first Ch tier must be above zero, and an input of zero or below is replaced by
		/// 0.001.
		/// </summary>
		private void txeChGewicht1_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeChGewicht1.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (Convert.ToDouble(tbxSender.Text) <= 0d) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher0"));
				txeChGewicht1.Text = (0.001).ToString();
			}
		}

		/// <summary>
		/// Ch tier 2, with tier 1 as its floor and tier 3 as its cap, checked in that order.
		/// </summary>
		private void txeChGewicht2_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeChGewicht2.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeChGewicht1.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeChGewicht1.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeChGewicht1.Text);
				txeChGewicht2.Text = (Convert.ToDouble(txeChGewicht1.Text) + 0.001).ToString();
			}
			// This runs after a possible raise, so the value tested here may be tier 1 + 0.001
			// rather than what was typed.
			if (TextUtils.HasContent(txeChGewicht3.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeChGewicht3.Text) && Convert.ToDouble(txeChGewicht3.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeChGewicht3.Text);
				txeChGewicht2.Text = (Convert.ToDouble(txeChGewicht3.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Ch tier 3, with tier 2 as its floor and tier 4 as its cap.
		/// </summary>
		private void txeChGewicht3_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeChGewicht3.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeChGewicht2.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeChGewicht2.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeChGewicht2.Text);
				txeChGewicht3.Text = (Convert.ToDouble(txeChGewicht2.Text) + 0.001).ToString();
			}
			if (TextUtils.HasContent(txeChGewicht4.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeChGewicht4.Text) && Convert.ToDouble(txeChGewicht4.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeChGewicht4.Text);
				txeChGewicht3.Text = (Convert.ToDouble(txeChGewicht4.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Ch tier 4, with tier 3 as its floor and a positive tier 5 as its cap.
		/// </summary>
		private void txeChGewicht4_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeChGewicht4.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeChGewicht3.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeChGewicht3.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeChGewicht3.Text);
				txeChGewicht4.Text = (Convert.ToDouble(txeChGewicht3.Text) + 0.001).ToString();
			}
			if (TextUtils.HasContent(txeChGewicht5.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeChGewicht5.Text) && Convert.ToDouble(txeChGewicht5.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeChGewicht5.Text);
				txeChGewicht4.Text = (Convert.ToDouble(txeChGewicht5.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// The last Ch tier is bounded only by tier 4 from below.
		/// </summary>
		private void txeChGewicht5_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeChGewicht5.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeChGewicht4.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeChGewicht4.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeChGewicht4.Text);
				txeChGewicht5.Text = (Convert.ToDouble(txeChGewicht4.Text) + 0.001).ToString();
			}
		}

		/// <summary>
		/// The first Eu tier must be positive; as with the other first tiers, no upper neighbour is
		/// consulted.
		/// </summary>
		private void txeEuGewicht1_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeEuGewicht1.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (Convert.ToDouble(tbxSender.Text) <= 0d) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher0"));
				txeEuGewicht1.Text = (0.001).ToString();
			}
		}

		/// <summary>
		/// Eu tier 2, with tier 1 as its floor and tier 3 as its cap.
		/// </summary>
		private void txeEuGewicht2_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeEuGewicht2.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeEuGewicht1.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeEuGewicht1.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeEuGewicht1.Text);
				txeEuGewicht2.Text = (Convert.ToDouble(txeEuGewicht1.Text) + 0.001).ToString();
			}
			if (TextUtils.HasContent(txeEuGewicht3.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeEuGewicht3.Text) && Convert.ToDouble(txeEuGewicht3.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeEuGewicht3.Text);
				txeEuGewicht2.Text = (Convert.ToDouble(txeEuGewicht3.Text) - 0.001).ToString();
			}
		}

		/// <summary>
		/// Eu tier 3, with tier 2 as its floor and tier 4 as its cap when tier 4 holds a positive
		/// value.
		/// </summary>
		private void txeEuGewicht3_Validating(object sender, CancelEventArgs e) {
			TextEdit tbxSender = (TextEdit) sender;
			if (tbxSender.IsModified == false) return;
			txeEuGewicht3.Text = tbxSender.Text = tbxSender.Text.Replace('.', ',');
			tbxSender.Text = tbxSender.Text.Replace('.', ',');
			if (!TextUtils.HasContent(tbxSender.Text)) return;
			if (TextUtils.HasContent(txeEuGewicht2.Text) && Convert.ToDouble(tbxSender.Text) <= Convert.ToDouble(txeEuGewicht2.Text)) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeHeigher"), txeEuGewicht2.Text);
				txeEuGewicht3.Text = (Convert.ToDouble(txeEuGewicht2.Text) + 0.001).ToString();
			}
			// Example: tier 4 = 0 sets no cap, so an input of 7 in tier 3 is kept even though it
			// is larger.
			if (TextUtils.HasContent(txeEuGewicht4.Text) && Convert.ToDouble(tbxSender.Text) >= Convert.ToDouble(txeEuGewicht4.Text) && Convert.ToDouble(txeEuGewicht4.Text) > 0) {
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtWeightMustBeSmaller"), txeEuGewicht4.Text);
				txeEuGewicht3.Text = (Convert.ToDouble(txeEuGewicht4.Text) - 0.001).ToString();
			}
		}
		#endregion
	}
}
