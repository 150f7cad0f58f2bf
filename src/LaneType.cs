public enum LaneType
{
    Left = 1,
    Center,
    Right,
}
