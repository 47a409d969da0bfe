using System.Reflection;

namespace Hypervisor.Tests;

/// <summary>
/// Test double for a service interface: each named method answers through the given function;
/// any other call throws.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    private Dictionary<string, Func<object?[], object?>> calls = new();

    public static T With(params (string Method, Func<object?[], object?> Answer)[] calls)
    {
        var proxy = DispatchProxy.Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy).calls = calls.ToDictionary(c => c.Method, c => c.Answer);
        return proxy;
    }

    protected override object? Invoke(MethodInfo? method, object?[]? args) =>
        calls.TryGetValue(method!.Name, out var answer) ? answer(args ?? []) : throw new NotImplementedException(method.Name);
}
