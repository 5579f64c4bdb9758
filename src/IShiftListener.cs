/// <summary>
/// Callback ShiftOccured, implemented by objects registered through ShiftController's AddListener.
/// </summary>
public interface IShiftListener
{
    void ShiftOccured();
}
