/// <summary>
/// Contract with one parameterless callback, ShiftCountChanged, for implementers.
/// </summary>
public interface IShiftCounterListener
{
    void ShiftCountChanged();
}
