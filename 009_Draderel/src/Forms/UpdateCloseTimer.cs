/*
 * Counts down on its own thread for FormUpdateNotification, reporting each remaining second to
 * RefreshAutoCloseTimer.
 */
namespace Draderel.Forms
{
    using System.Threading;

    public class UpdateCloseTimer
    {
        private FormUpdateNotification father;
        private int seconds;
        private int originalSeconds;

        public UpdateCloseTimer(FormUpdateNotification father, int seconds)
        {
            // A value of zero falls back to 30.
            if (seconds == 0)
            {
                seconds = 30;
            }
            this.father = father;
            this.seconds = seconds;
            this.originalSeconds = seconds;
        }

        public void decrease()
        {
            try
            {
                // With 30 it reports 30 down to 0, which is 31 calls one second apart, and the
                // form closes on the 0 call. An Interrupt from StopAutoCloseTimer ends the loop
                // through the catch.
                while (this.seconds >= 0)
                {
                    this.father.RefreshAutoCloseTimer(this.seconds--);
                    Thread.Sleep(0x3e8);
                }
                this.seconds = this.originalSeconds;
                this.father.StopAutoCloseTimer();
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }
}
