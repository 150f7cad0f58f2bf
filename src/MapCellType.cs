/// <summary>
/// Map part cell kinds; the order indexes GroundObject.roadObject and Obstacle's tables.
/// </summary>
public enum MapCellType
{
    DROP_NORMAL = 0,
    DROP_DARK,
    WALL,
    SAND_DORODORO,
    SAND_DIRT,
    SAND_PIPE,
    Set_KiraKira,
    Set_HP,
}
