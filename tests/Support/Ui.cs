using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace MergeTables.Tests
{
    /// <summary>What the wizard tests do to the forms: let posted messages run, reach the designer's fields and private handlers.</summary>
    internal static class Ui
    {
        internal static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        internal static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        internal static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }
    }
}
