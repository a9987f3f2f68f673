using System;
using DevExpress.XtraEditors;

namespace Draderel.Forms {
    partial class FormPremiumVersandart {
        private void txeEuGewicht4_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeEuGewicht4.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeEuGewicht3.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeEuGewicht3.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeEuGewicht3.Text);
                txeEuGewicht4.Text = (Convert.ToDouble(txeEuGewicht3.Text) + 0.001).ToString();
            }

            if (Utils.TextUtils.HasContent(txeEuGewicht5.Text, false) && Convert.ToDouble(txe.Text) >= Convert.ToDouble(txeEuGewicht5.Text) && Convert.ToDouble(txeEuGewicht5.Text) > 0) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeSmaller"), txeEuGewicht5.Text);
                txeEuGewicht4.Text = (Convert.ToDouble(txeEuGewicht5.Text) - 0.001).ToString();
            }
        }

        private void txeEuGewicht5_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeEuGewicht5.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeEuGewicht4.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeEuGewicht4.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeEuGewicht4.Text);
                txeEuGewicht5.Text = (Convert.ToDouble(txeEuGewicht4.Text) + 0.001).ToString();
            }
        }

        private void txeWoGewicht1_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeWoGewicht1.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');

            double gewicht;
            if (double.TryParse(txe.Text, out gewicht) && gewicht <= 0) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher0"));
                txeWoGewicht1.Text = (0.001).ToString();
            }
        }

        private void txeWoGewicht2_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeWoGewicht2.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeWoGewicht1.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeWoGewicht1.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeWoGewicht1.Text);
                txeWoGewicht2.Text = (Convert.ToDouble(txeWoGewicht1.Text) + 0.001).ToString();
            }

            if (Utils.TextUtils.HasContent(txeWoGewicht3.Text, false) && Convert.ToDouble(txe.Text) >= Convert.ToDouble(txeWoGewicht3.Text) && Convert.ToDouble(txeWoGewicht3.Text) > 0) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeSmaller"), txeWoGewicht3.Text);
                txeWoGewicht2.Text = (Convert.ToDouble(txeWoGewicht3.Text) - 0.001).ToString();
            }

        }

        private void txeWoGewicht3_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeWoGewicht3.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeWoGewicht2.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeWoGewicht2.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeWoGewicht2.Text);
                txeWoGewicht3.Text = (Convert.ToDouble(txeWoGewicht2.Text) + 0.001).ToString();
            }

            if (Utils.TextUtils.HasContent(txeWoGewicht4.Text, false) && Convert.ToDouble(txe.Text) >= Convert.ToDouble(txeWoGewicht4.Text) && Convert.ToDouble(txeWoGewicht4.Text) > 0) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeSmaller"), txeWoGewicht4.Text);
                txeWoGewicht3.Text = (Convert.ToDouble(txeWoGewicht4.Text) - 0.001).ToString();
            }

        }

        private void txeWoGewicht4_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeWoGewicht4.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeWoGewicht3.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeWoGewicht3.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeWoGewicht3.Text);
                txeWoGewicht4.Text = (Convert.ToDouble(txeWoGewicht3.Text) + 0.001).ToString();
            }

            if (Utils.TextUtils.HasContent(txeWoGewicht5.Text, false) && Convert.ToDouble(txe.Text) >= Convert.ToDouble(txeWoGewicht5.Text) && Convert.ToDouble(txeWoGewicht5.Text) > 0) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeSmaller"), txeWoGewicht5.Text);
                txeWoGewicht4.Text = (Convert.ToDouble(txeWoGewicht5.Text) - 0.001).ToString();
            }

        }

        private void txeWoGewicht5_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            TextEdit txe = (TextEdit)sender;
            if (!txe.IsModified) return;
            txeWoGewicht5.Text = txe.Text = txe.Text.Replace('.', ',');
            txe.Text = txe.Text.Replace('.', ',');
            if (!Utils.TextUtils.HasContent(txe.Text, false)) return;

            if (Utils.TextUtils.HasContent(txeWoGewicht4.Text, false) && Convert.ToDouble(txe.Text) <= Convert.ToDouble(txeWoGewicht4.Text)) {
                MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtWeightMustBeHeigher"), txeWoGewicht4.Text);
                txeWoGewicht5.Text = (Convert.ToDouble(txeWoGewicht4.Text) + 0.001).ToString();
            }
        }

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
