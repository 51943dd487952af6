/// <summary>
/// Need types; MenuController casts button ids to it, so the order is fixed.
/// </summary>
public enum ParamType
{
    None,
    Happiness,
    Hunger,
    Toilet,
    Sleep,
    Cleanness
}

/// <summary>
/// States of a need's value, from the top one down to the lowest (awful); statesData lists them in
/// that order.
/// </summary>
public enum ParameterValueState
{
    None,
    Perfect,
    Normal,
    Bad,
    Awful
}

/// <summary>
/// The rooms of the pet scene.
/// </summary>
public enum SceneType
{
    Main,
    Toilet,
    Sleep,
    Food,
    Cleanness
}

/// <summary>
/// Kinds of the pet's event points.
/// </summary>
public enum EventPoinType
{
    Start,
    Left,
    Right,
    Toilet,
    Sleep
}

/// <summary>
/// Kinds of shop items, each worn at its own item place.
/// </summary>
public enum ShopItemType
{
    Hat,
    Spine
}
