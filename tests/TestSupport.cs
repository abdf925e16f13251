using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the forms' private members the way their own event handlers use them.
    /// </summary>
    internal static class Priv
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Flags).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Flags).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target as System.Type != null
                ? ((System.Type)target).GetMethod(name, Flags)
                : target.GetType().GetMethod(name, Flags);
            try
            {
                return method.Invoke(target as System.Type != null ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}
