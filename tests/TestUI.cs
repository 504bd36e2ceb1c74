using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYRAVIO.Tests
{
    /// <summary>
    /// What the tests need to drive Windows Forms: calling a control's protected handlers, and
    /// letting timers run.
    /// </summary>
    internal static class TestUI
    {
        public static object Call(object Target, Type Owner, string Method, params object[] Args)
        {
            MethodInfo mi = Owner.GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return mi.Invoke(Target, Args);
        }

        public static void Pump(int Milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(Milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
