/// <summary>
/// Names five machine kinds with explicit codes 0 to 4, so reordering members leaves each value
/// unchanged.
/// </summary>
public enum MachineType
{
    Attachment = 0,
    Welding = 1,
    Paint = 2,
    Dry = 3,
    Water = 4
}
