/*
 * Shows a borderless, topmost update popup that slides up to the bottom-right corner of the
 * primary screen, counts down 30 seconds and records the user's choice in UserAction. The caller
 * sets StartLooking before showing it. Shown then runs FlyIn, which ends by starting an
 * UpdateCloseTimer on a background thread, and that thread calls RefreshAutoCloseTimer once a
 * second. The Set/Do helpers send each UI change through Invoke when called off the UI thread.
 * Either button, or the countdown reaching zero, stops the timer and calls FlyOut, which slides
 * the form down and closes it; a close from elsewhere also runs FlyOut through FormClosing.
 */
namespace Draderel.Forms
{
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Draderel.Common.Logging;
    using Draderel.Common.Utils;
    using Draderel.Data;
    using Draderel.Forms.Templates;

    public class FormUpdateNotification : FormPopupTemplate
    {
        private IContainer components;
        /// <summary>
        /// Slide geometry filled by GetCoordinates: PositionXLeft puts the form's right edge on the
        /// screen's right edge, PositionYDown is the screen bottom where slides start and end,
        /// PositionYUp is the resting top, and TaskbarY is the line above which the form is
        /// visible.
        /// </summary>
        private int PositionXLeft;
        private int PositionYDown;
        private int PositionYUp;
        private int TaskbarY;
        /// <summary>
        /// Same value as the 0x20000 class style added in CreateParams.
        /// </summary>
        private const int CS_DROPSHADOW = 131072;
        private SimpleButton btnCloseNow;
        private Label lblUpdateDescription;
        private PictureBox pictureBox1;
        private LabelControl lblUpdateNotificationTitel;
        private Label lblRemindLater;
        private ComboBoxEdit cbeRemindLater;
        private SimpleButton btnRemindLater;
        private Label lblGuiWillCloseIn;
        private Label lblGuiCloseSeconds;
        private const int AUTOCLOSEINSECONDS = 30;
        /// <summary>
        /// Holds the choice: Now from Close Now or from the countdown ending, one of the Later
        /// values from Remind Later.
        /// </summary>
        public UpdateTime UserAction;
        /// <summary>
        /// Must be set before the form is shown; if false, Shown hides the form instead of sliding
        /// it in.
        /// </summary>
        public bool StartLooking;
        /// <summary>
        /// Both are created by StartAutoCloseTimer and set back to null by StopAutoCloseTimer.
        /// </summary>
        private UpdateCloseTimer closeTimer;
        private Thread autoCloseThread;

        public FormUpdateNotification()
        {
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception exception)
            {
                // On setup failure the warning is logged and Close is attempted through DoCatched;
                // GetCoordinates below still runs.
                Log.Warning(exception);
                ExceptionUtils.DoCatched(new Action(this.Close), false, Log.LogLevel.INFO);
            }
            this.GetCoordinates();
            this.lblUpdateNotificationTitel.BackColor = Color.Transparent;
            // Making the picture box the title's parent lets the title's transparent background
            // show the banner image rather than the form.
            this.lblUpdateNotificationTitel.Parent = this.pictureBox1;
        }

        private void btnCloseNow_Click(object sender, EventArgs e)
        {
            this.CloseNow();
        }

        private void btnRemindLater_Click(object sender, EventArgs e)
        {
            // The timer is stopped first so a countdown reaching zero cannot call CloseNow and
            // overwrite the choice with Now.
            this.StopAutoCloseTimer();
            // Indexes follow the combo items: 0 five minutes, 1 thirty minutes, 2 one hour, 3 two
            // hours. Any other index, such as -1 with nothing selected, leaves UserAction as it
            // was.
            switch (this.cbeRemindLater.SelectedIndex)
            {
                case 0:
                    this.UserAction = UpdateTime.Later5M;
                    break;

                case 1:
                    this.UserAction = UpdateTime.Later30M;
                    break;

                case 2:
                    this.UserAction = UpdateTime.Later1H;
                    break;

                case 3:
                    this.UserAction = UpdateTime.Later2H;
                    break;
            }
            this.FlyOut();
        }

        private void CloseNow()
        {
            this.StopAutoCloseTimer();
            this.UserAction = UpdateTime.Now;
            this.FlyOut();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close request slides the form out first; unlike CloseNow, this handler neither
            // stops the timer nor sets UserAction.
            this.FlyOut();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // A hidden form stays invisible, so a later FlyOut returns without closing it.
            if (!this.StartLooking)
            {
                base.Hide();
            }
            else
            {
                this.FlyIn();
            }
        }

        public void FlyIn()
        {
            // The form starts 2 px high with its top at the screen bottom and rises 3 px per step.
            // Once its top passes TaskbarY it becomes visible and grows 3 px per step, so it
            // appears to rise out of the taskbar edge.
            base.Visible = false;
            this.SetSize(new Size(base.Size.Width, 2));
            this.SetLocation(new Point(this.PositionXLeft, this.PositionYDown));
            // Example with a 1080-px screen, a 295-px form and no bottom taskbar: PositionYUp is
            // 785, growth starts at the first step (Y 1077), and after 99 steps Y is 783 and the
            // height is 2 + 297 = 299.
            while (base.Location.Y > this.PositionYUp)
            {
                this.SetLocation(new Point(this.PositionXLeft, base.Location.Y - 3));
                this.DoRefresh();
                // The loop blocks the calling thread until the form reaches PositionYUp; Sleep(1)
                // paces each step.
                Thread.Sleep(1);
                if (base.Location.Y <= this.TaskbarY)
                {
                    base.Visible = true;
                    this.SetSize(new Size(base.Size.Width, base.Size.Height + 3));
                }
            }
            // Trims the last step's overshoot; in the example 299 becomes 297.
            this.SetSize(new Size(base.Size.Width, base.Size.Height - 2));
            // The countdown starts only after the slide finishes.
            this.StartAutoCloseTimer();
        }

        private void FlyOut()
        {
            // This return keeps Close from starting the slide again. The loop hides the form once
            // it passes TaskbarY, so the FormClosing raised by base.Close finds it invisible. It
            // also means a form that was never made visible is not closed here.
            if (!base.Visible)
            {
                return;
            }
            // Each step moves the form down 2 px and shrinks it 2 px until its top reaches
            // PositionYDown, the screen bottom.
            while (base.Location.Y < this.PositionYDown)
            {
                this.SetLocation(new Point(this.PositionXLeft, base.Location.Y + 2));
                this.DoRefresh();
                Thread.Sleep(1);
                this.SetSize(new Size(base.Size.Width, base.Size.Height - 2));
                if (base.Location.Y >= this.TaskbarY)
                {
                    base.Visible = false;
                }
            }
            base.Close();
        }

        private void GetCoordinates()
        {
            // Starts from an inverted rectangle whose right and bottom edges are -1, so the union
            // yields the primary screen bounds. Width and Height are then used as the right and
            // bottom edge coordinates, taking the screen origin as 0,0.
            Rectangle rect = new Rectangle(0x7fffffff, 0x7fffffff, -2147483648, -2147483648);
            rect = Rectangle.Union(rect, Screen.PrimaryScreen.Bounds);
            int width = rect.Width;
            int height = rect.Height;
            // Example with a 1920x1080 screen and a 384x295 form: X is 1536, PositionYDown and
            // TaskbarY are 1080, and PositionYUp is 785.
            this.PositionXLeft = width - base.Size.Width;
            this.PositionYDown = height;
            this.PositionYUp = height - base.Size.Height;
            this.TaskbarY = height;
            Taskbar taskbar = new Taskbar();
            // Only a bottom taskbar changes the geometry. With a 40-px one, TaskbarY becomes 1040
            // and PositionYUp 745, so the form rests on top of it; a taskbar on another side is
            // ignored.
            if (taskbar.Position == TaskbarPosition.Bottom)
            {
                this.TaskbarY = height - taskbar.Bounds.Height;
                this.PositionYUp -= taskbar.Bounds.Height;
            }
        }

        public void RefreshAutoCloseTimer(int seconds)
        {
            // Called once a second from the timer thread. Invoke waits for the UI thread to run
            // the call, and any exception from it is swallowed.
            if (base.InvokeRequired)
            {
                try
                {
                    Action<int> method = new Action<int>(this.RefreshAutoCloseTimer);
                    base.Invoke(method, new object[] { seconds });
                }
                catch
                {
                }
            }
            else
            {
                this.lblGuiCloseSeconds.Text = string.Format(LanguageModel.GetText("txtSeconds", null), seconds);
                this.DoRefresh();
                // Reaching zero counts as Close Now: UserAction becomes Now and the form slides
                // out.
                if (seconds == 0)
                {
                    this.StopAutoCloseTimer();
                    this.CloseNow();
                }
            }
        }

        /// <summary>
        /// SetLocation, SetSize and DoRefresh share one pattern: off the UI thread they call
        /// themselves again through Invoke and drop any exception; on the UI thread they set the
        /// property directly.
        /// </summary>
        public void SetLocation(Point newLocation)
        {
            if (base.InvokeRequired)
            {
                try
                {
                    Action<Point> method = new Action<Point>(this.SetLocation);
                    base.Invoke(method, new object[] { newLocation });
                }
                catch
                {
                }
            }
            else
            {
                base.Location = newLocation;
            }
        }

        public void SetSize(Size newSize)
        {
            if (base.InvokeRequired)
            {
                try
                {
                    Action<Size> method = new Action<Size>(this.SetSize);
                    base.Invoke(method, new object[] { newSize });
                }
                catch
                {
                }
            }
            else
            {
                base.Size = newSize;
            }
        }

        private void StartAutoCloseTimer()
        {
            this.closeTimer = new UpdateCloseTimer(this, 30);
            this.autoCloseThread = new Thread(new ThreadStart(this.closeTimer.decrease));
            // As a background thread, the countdown does not keep the process alive.
            this.autoCloseThread.IsBackground = true;
            this.autoCloseThread.Start();
        }

        public void StopAutoCloseTimer()
        {
            // Can be called from any thread and more than once. With no timer running, the calls
            // on the null thread throw, the empty catches absorb them, and the fields are nulled
            // again.
            if (base.InvokeRequired)
            {
                try
                {
                    Action method = new Action(this.StopAutoCloseTimer);
                    base.Invoke(method);
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    // Interrupt wakes the timer thread from its Sleep, and decrease catches that
                    // and ends quietly; any failure of the following Abort is ignored.
                    this.autoCloseThread.Interrupt();
                }
                catch
                {
                }
                try
                {
                    this.autoCloseThread.Abort();
                }
                catch
                {
                }
                // Clearing both fields lets StartAutoCloseTimer create a fresh timer on the next
                // FlyIn.
                this.autoCloseThread = null;
                this.closeTimer = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void DoRefresh()
        {
            if (base.InvokeRequired)
            {
                try
                {
                    Action method = new Action(this.DoRefresh);
                    base.Invoke(method);
                }
                catch
                {
                }
            }
            else
            {
                base.Refresh();
            }
        }

        /// <summary>
        /// Designer layout; the texts set here are set again by InitializeLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdateNotification));
            this.btnCloseNow = new DevExpress.XtraEditors.SimpleButton();
            this.lblUpdateDescription = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblUpdateNotificationTitel = new DevExpress.XtraEditors.LabelControl();
            this.lblRemindLater = new System.Windows.Forms.Label();
            this.cbeRemindLater = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnRemindLater = new DevExpress.XtraEditors.SimpleButton();
            this.lblGuiWillCloseIn = new System.Windows.Forms.Label();
            this.lblGuiCloseSeconds = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeRemindLater.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCloseNow
            // 
            this.btnCloseNow.Location = new System.Drawing.Point(146, 259);
            this.btnCloseNow.Name = "btnCloseNow";
            this.btnCloseNow.Size = new System.Drawing.Size(104, 23);
            this.btnCloseNow.TabIndex = 0;
            this.btnCloseNow.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtCloseNow", null)));
            this.btnCloseNow.Click += new System.EventHandler(this.btnCloseNow_Click);
            // 
            // lblUpdateDescription
            // 
            this.lblUpdateDescription.AutoSize = true;
            this.lblUpdateDescription.Location = new System.Drawing.Point(20, 94);
            this.lblUpdateDescription.Name = "lblUpdateDescription";
            this.lblUpdateDescription.Size = new System.Drawing.Size(316, 78);
            this.lblUpdateDescription.TabIndex = 1;
            this.lblUpdateDescription.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtUpdateFoundPleaseCloseGUI", null)));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(97)))), ((int)(((byte)(10)))));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(467, 80);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // lblUpdateNotificationTitel
            // 
            this.lblUpdateNotificationTitel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateNotificationTitel.Appearance.Font = new System.Drawing.Font("Candara", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateNotificationTitel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblUpdateNotificationTitel.Location = new System.Drawing.Point(23, 27);
            this.lblUpdateNotificationTitel.Name = "lblUpdateNotificationTitel";
            this.lblUpdateNotificationTitel.Size = new System.Drawing.Size(196, 33);
            this.lblUpdateNotificationTitel.TabIndex = 5;
            this.lblUpdateNotificationTitel.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtDraderelUpdate", null)));
            // 
            // lblRemindLater
            // 
            this.lblRemindLater.AutoSize = true;
            this.lblRemindLater.Location = new System.Drawing.Point(126, 227);
            this.lblRemindLater.Name = "lblRemindLater";
            this.lblRemindLater.Size = new System.Drawing.Size(124, 13);
            this.lblRemindLater.TabIndex = 6;
            this.lblRemindLater.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtRemindMeAgainIn", null)));
            // 
            // cbeRemindLater
            // 
            this.cbeRemindLater.EditValue = Draderel.Data.LanguageModel.GetText("txt5Minutes", null);
            this.cbeRemindLater.Location = new System.Drawing.Point(259, 224);
            this.cbeRemindLater.Name = "cbeRemindLater";
            this.cbeRemindLater.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeRemindLater.Properties.DropDownRows = 4;
            this.cbeRemindLater.Properties.Items.AddRange(new object[] {
            Draderel.Data.LanguageModel.GetText("txt5Minutes", null),
            Draderel.Data.LanguageModel.GetText("txt30Minutes", null),
            Draderel.Data.LanguageModel.GetText("txt1Hour", null),
            Draderel.Data.LanguageModel.GetText("txt2Hours", null)});
            this.cbeRemindLater.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeRemindLater.Size = new System.Drawing.Size(104, 20);
            this.cbeRemindLater.TabIndex = 7;
            // 
            // btnRemindLater
            // 
            this.btnRemindLater.Location = new System.Drawing.Point(259, 259);
            this.btnRemindLater.Name = "btnRemindLater";
            this.btnRemindLater.Size = new System.Drawing.Size(104, 23);
            this.btnRemindLater.TabIndex = 8;
            this.btnRemindLater.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtRemindLater", null)));
            this.btnRemindLater.Click += new System.EventHandler(this.btnRemindLater_Click);
            // 
            // lblGuiWillCloseIn
            // 
            this.lblGuiWillCloseIn.AutoSize = true;
            this.lblGuiWillCloseIn.Location = new System.Drawing.Point(20, 189);
            this.lblGuiWillCloseIn.Name = "lblGuiWillCloseIn";
            this.lblGuiWillCloseIn.Size = new System.Drawing.Size(230, 13);
            this.lblGuiWillCloseIn.TabIndex = 9;
            this.lblGuiWillCloseIn.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtGUIClosesAutomaticallyIn", null)));
            // 
            // lblGuiCloseSeconds
            // 
            this.lblGuiCloseSeconds.AutoSize = true;
            this.lblGuiCloseSeconds.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGuiCloseSeconds.Location = new System.Drawing.Point(256, 189);
            this.lblGuiCloseSeconds.Name = "lblGuiCloseSeconds";
            this.lblGuiCloseSeconds.Size = new System.Drawing.Size(80, 13);
            this.lblGuiCloseSeconds.TabIndex = 10;
            this.lblGuiCloseSeconds.Text = ((string)(Draderel.Data.LanguageModel.GetText("txt30Seconds", null)));
            // 
            // FormUpdateNotification
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 295);
            this.Controls.Add(this.lblGuiCloseSeconds);
            this.Controls.Add(this.lblGuiWillCloseIn);
            this.Controls.Add(this.btnRemindLater);
            this.Controls.Add(this.cbeRemindLater);
            this.Controls.Add(this.lblRemindLater);
            this.Controls.Add(this.lblUpdateNotificationTitel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblUpdateDescription);
            this.Controls.Add(this.btnCloseNow);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormUpdateNotification";
            this.Text = ((string)(Draderel.Data.LanguageModel.GetText("txtUpdateNotification", null)));
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new EventHandler(this.Form1_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeRemindLater.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeLanguage()
        {
            this.btnCloseNow.Text = LanguageModel.GetText("txtCloseNow", null);
            this.lblUpdateDescription.Text = LanguageModel.GetText("txtUpdateFoundPleaseCloseGUI", null);
            this.lblUpdateNotificationTitel.Text = LanguageModel.GetText("txtDraderelUpdate", null);
            this.lblRemindLater.Text = LanguageModel.GetText("txtRemindMeAgainIn", null);
            this.cbeRemindLater.EditValue = LanguageModel.GetText("txt5Minutes", null);
            // The items are cleared first because InitializeComponent already added the same four,
            // and their order must match the indexes mapped in btnRemindLater_Click.
            this.cbeRemindLater.Properties.Items.Clear();
            this.cbeRemindLater.Properties.Items.AddRange(new object[] { LanguageModel.GetText("txt5Minutes", null), LanguageModel.GetText("txt30Minutes", null), LanguageModel.GetText("txt1Hour", null), LanguageModel.GetText("txt2Hours", null) });
            this.btnRemindLater.Text = LanguageModel.GetText("txtRemindLater", null);
            this.lblGuiWillCloseIn.Text = LanguageModel.GetText("txtGUIClosesAutomaticallyIn", null);
            this.lblGuiCloseSeconds.Text = LanguageModel.GetText("txt30Seconds", null);
            base.Text = LanguageModel.GetText("txtUpdateNotification", null);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds the 0x20000 class style, the CS_DROPSHADOW value, to the window class so
                // the borderless popup draws a drop shadow.
                createParams.ClassStyle |= 0x20000;
                return createParams;
            }
        }
    }
}
