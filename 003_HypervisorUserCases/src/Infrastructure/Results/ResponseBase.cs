namespace Hypervisor.UserCases.Infrastructure.Results;

/// <summary>
/// Reply carrying data of type T beside Code and Message.
/// </summary>
public class ResponseBase<T> : ResponseModelBase
{
    public ResponseBase()
    {
    }

    public ResponseBase(T data)
    {
        Data = data;
    }

    public T Data { get; set; }
}
