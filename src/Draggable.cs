/// <summary>
/// A MovingObject subtype that adds no members of its own.
/// </summary>
public class Draggable : MovingObject
{
}
