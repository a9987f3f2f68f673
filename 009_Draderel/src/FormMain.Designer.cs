namespace Draderel {
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm {
    }
}
