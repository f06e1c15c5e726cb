/// <summary>
/// A request's state: sent, answered, failed; AllOver when a whole list is answered.
/// </summary>
public enum net_state
{
    loading,
    loadingOver,
    hasError,
    AllOver
}
