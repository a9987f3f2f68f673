/*
 * Helpers that run a delegate on the thread that owns a control or other ISynchronizeInvoke
 * object. From another thread they marshal the call through a blocking Invoke; otherwise they call
 * it directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Draderel
{
    public static class InvokeUtil
    {
        public delegate void InvokeIfRequiredDelegate<in T>(T obj) where T : ISynchronizeInvoke;

        /// <summary>
        /// Calls an action in a thread-safe manner.
        /// </summary>
        [DebuggerStepThrough]
        public static void Invoke<T>(T control, Action<T> onAction) where T : Control
        {
            // InvokeRequired is true when the caller is not on the thread that created the
            // control's handle. Invoke then waits until the action has run on that thread.
            if(control.InvokeRequired)
            {
                var a = new MethodInvoker(() => onAction.Invoke(control));
                control.Invoke(a, null);
            }
            else
            {
                onAction.Invoke(control);
            }
        }

        [DebuggerStepThrough]
        public static void InvokeIfRequired(this Control control, Action onAction)
        {
            if(control.InvokeRequired)
            {
                var a = new MethodInvoker(() => onAction.Invoke());
                control.Invoke(a, null);
            }
            else
            {
                onAction.Invoke();
            }
        }

        [DebuggerStepThrough]
        public static void InvokeIfRequired<T>(this T obj,
                                               InvokeIfRequiredDelegate<T> action) where T : ISynchronizeInvoke
        {
            // The object itself is passed as the only argument, so the delegate gets it on the
            // owning thread.
            if(obj.InvokeRequired)
                obj.Invoke(action, new object[] {obj});
            else
                action.Invoke(obj);
        }
    }
}
